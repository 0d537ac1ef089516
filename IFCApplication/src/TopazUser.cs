/*
 * Extends User with an integer ID. Password is kept in plain form only, and Type defaults to
 * Normal. Neither override touches EncryptedPassword or EncryptedType.
 */
using System;
using System.Xml.Serialization;

namespace IFCApplication
{
    public class TopazUser : User
    {
        private int id;

        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public override string Password
        {
            get
            {
                // Unlike the base getter, this never decrypts EncryptedPassword, and the setter
                // neither trims nor re-encrypts.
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
                // An unset type reports Normal instead of decrypting EncryptedType.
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
    }
}
