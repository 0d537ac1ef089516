using System;
using System.Xml.Serialization;

namespace IFCApplication
{
    /// <summary>
    /// Keeps its password in plain text only.
    /// </summary>
    public class SlaveUser : User
    {
        #region Constructor

        public SlaveUser()
        {
        }

        #endregion

        #region Properties
        // Along the implementation of TopazUser, added logic to verify if
        // type is available, and if not, returns Normal UserType
        public override string Password
        {
            get
            {
                // Unlike User, this setter neither trims the value nor updates EncryptedPassword.
                return lastDecryptedPassword;
            }
            set
            {
                lastDecryptedPassword = value;
            }
        }

        public override UserType Type
        {
            get
            {
                // An unset type reads as Normal instead of being decrypted. The setter leaves
                // EncryptedType untouched.
                if (!type.HasValue)
                {
                    return UserType.Normal;
                }
                else
                {
                    return type.Value;
                }
            }
            set
            {
                type = value;
            }
        }
        #endregion
    }
}
