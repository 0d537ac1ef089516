using System.Security.Cryptography;
using System.Xml.Serialization;


namespace IFCApplication
{
    /// <summary>
    /// Class serve as a central management and repository for all users related stuff.  Use static function to access this object.
    /// </summary>
    public class UserManagement
    {
        /// <summary>
        /// This class has no members beyond this empty constructor.
        /// </summary>
        public UserManagement()
        {
        }
    }
}
