/*
 * Keeps the in-memory user list and its XML files in PathManager.UserPath, one file per user. Load
 * rebuilds the list from a built-in technical-support account plus every user_*.txt file. AddUser,
 * UpdateUser and DeleteUser change the list and the matching file. Every change sets WasUpdated to
 * true, and nothing here sets it back to false.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;


namespace IFCApplication
{
    public class UserManager
    {
        #region Private Member Variables

        /// <summary>
        /// Starts true and is set true after every change, so whatever reads it has to clear it.
        /// </summary>
        private bool wasUpdated = true;
        private bool loginRequired = true;
        private int minimumPasswordLength = 4;
        private List<User> users = new List<User>();
        private List<TopazUser> topazUsers = new List<TopazUser>();
        #endregion
        #region Properties

        public bool WasUpdated
        {
            get
            {
                return wasUpdated;
            }
            set
            {
                wasUpdated = value;
            }
        }

        public bool LoginRequired
        {
            get
            {
                return loginRequired;
            }
            set
            {
                loginRequired = value;
            }
        }

        public int MinimumPasswordLength
        {
            get
            {
                return minimumPasswordLength;
            }
            set
            {
                minimumPasswordLength = value;
            }
        }

        public List<User> Users
        {
            get
            {
                return users;
            }
        }

        public List<TopazUser> TopazUsers
        {
            get
            {
                return topazUsers;
            }
        }
        #endregion
        #region Constructor

        public UserManager()
        {
        }
        #endregion
        #region Methods

        public void Load()
        {
            #region Users Initialization

            // The built-in account is added first on every load. Its FileName of "" marks it as
            // having no file of its own.
            users.Clear();

            // always have it for this version, no Slaves
            User defaultUser = new User();
            defaultUser.Type = UserType.TechnicalSupport;
            defaultUser.Name = "Technical Support";
            defaultUser.Password = "000000";
            defaultUser.FileName = "";
            users.Add(defaultUser);
            #endregion

            if (!Directory.Exists(PathManager.UserPath))
                Directory.CreateDirectory(PathManager.UserPath);
            // Files are read in the order GetFiles returns them. Nothing checks for duplicate
            // names, and a file that fails to deserialize aborts the rest of the load.
            string[] files = Directory.GetFiles(PathManager.UserPath, "user_*.txt");

            XmlSerializer serializer = new XmlSerializer(typeof(User));
            foreach (string file in files)
            {
                // Create an instance of the XmlSerializer class;
                // specify the type of object to deserialize.                        
                // A file stream is needed to read the XML document.
                using (StreamReader reader = File.OpenText(file))
                {
                    User user = (User)serializer.Deserialize(reader);
                    // Only the bare file name is kept, and the other methods combine it with
                    // UserPath again.
                    user.FileName = Path.GetFileName(file);
                    users.Add(user);
                }
            }

            wasUpdated = true;
        }

        public bool Authenticate(User user, string password)
        {
            string userPassword = user.Password;

            // Authentication passes when no password was ever stored, when the stored one decrypts
            // to empty, or when it equals the trimmed input. For example, stored "1234" with input
            // " 1234 " passes.
            if (user.EncryptedPassword == null || //not entered
                string.IsNullOrEmpty(userPassword) || //not set
                userPassword == password.Trim()) //set and match
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void AddUser(User user)
        {
            // The user joins the list before the file is written, so a failed write still leaves
            // the user in memory.
            users.Add(user);

            XmlSerializer serializer = new XmlSerializer(typeof(User));
            // The file name comes from Name, so a user named "admin" is written to user_admin.txt.
            // FileMode.Create overwrites an existing file with the same name.
            user.FileName = "user_" + user.Name + ".txt";
            FileStream fs = new FileStream(Path.Combine(PathManager.UserPath, user.FileName), FileMode.Create, FileAccess.Write);
            serializer.Serialize(fs, user);
            fs.Close();

            wasUpdated = true;
        }

        public void UpdateUser(User user)
        {
            string oldFileName = "user_" + user.Name + ".txt";
            // A changed Name means a rename, so the old file is deleted and the new name is used.
            // The built-in account gets its first file this way.
            if (oldFileName != user.FileName)
            {
                // The built-in account (FileName "") has no file to remove
                if (user.FileName != "")
                    File.Delete(Path.Combine(PathManager.UserPath, user.FileName));
                user.FileName = oldFileName;
            }

            XmlSerializer serializer = new XmlSerializer(typeof(User));
            FileStream fs = new FileStream(Path.Combine(PathManager.UserPath, user.FileName), FileMode.Create, FileAccess.Write);
            serializer.Serialize(fs, user);
            fs.Close();

            wasUpdated = true;
        }

        public void DeleteUser(User user)
        {
            users.Remove(user);
            // File.Delete does not throw when the file is already gone.
            File.Delete(Path.Combine(PathManager.UserPath, user.FileName));

            wasUpdated = true;
        }
        #endregion
    }
}
