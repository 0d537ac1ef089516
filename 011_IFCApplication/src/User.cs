/*
 * A user with type, name, email notification, password and file name, beside EncryptedType and
 * EncryptedPassword. SlaveUser and TopazUser override the virtual Password and Type setters, and
 * TopazUser adds an ID. The role and permission getters return false and all setters are empty.
 */
using System;
using System.Xml.Serialization;

using CryptographyLib;

namespace IFCApplication
{ 
  public class User
  {
    public User()
    {
    }

    public User(UserType type)
    {
    }

    public string EncryptedType { set  {} }

    public virtual UserType Type { set  {} }
    public bool IsAdministrator { get {return default(System.Boolean);} }
    public bool IsTechnicalSupport { get {return default(System.Boolean);} }

    public string Name { set {} }
    public string EmailNotification { set {} }
    public string EncryptedPassword { set {} }
    public virtual string Password { set {} }
    public bool PausedAllowed { get {return default(System.Boolean);} }

    public bool IsPasswordEmpty { get {return default(System.Boolean);} }

    public string FileName { set {} }
  }

  public class SlaveUser : User
  {
    public SlaveUser()
    {
    }

    public override string Password { set {} }
    public override UserType Type { set {} }
  }

  public class TopazUser : User
  {
    public TopazUser()
    {
    }

    public int ID { set {} }

    public override string Password { set {} }
    public override UserType Type { set {} }
  }
}
