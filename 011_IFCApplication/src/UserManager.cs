/*
 * Holds users, database users, a login requirement, a minimum password length and an update flag,
 * with Load, AddUser, UpdateUser and DeleteUser. The list getters return null, and the setters and
 * methods are empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IFCApplication
{
  public class UserManager
  {
    public UserManager()
    {
    }

    public bool WasUpdated { set {} }

    public bool LoginRequired { set {} }
    public int MinimumPasswordLength { set {} }

    public List<User> Users { get {return default(System.Collections.Generic.List<IFCApplication.User>);} }
    public List<TopazUser> TopazUsers { get {return default(System.Collections.Generic.List<IFCApplication.TopazUser>);} }

    public void Load()
    {
    }

    public void AddUser(User user)
    {
    }

    public void UpdateUser(User user)
    {
    }

    public void DeleteUser(User user)
    {
    }
  }
}
