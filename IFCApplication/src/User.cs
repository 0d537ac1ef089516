/*
 * Describes an account whose type and password are stored as DES-encrypted strings, so XML
 * serialization writes only the encrypted forms. The static Encrypt and Decrypt share one provider
 * and turn ciphertext into decimal bytes separated by ';'. Type and Password decrypt lazily on
 * first read and cache the result. Their setters update the cache and the encrypted field
 * together.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.IO;
using System.Text;

using System.Xml.Serialization;

namespace IFCApplication
{
	public class User
	{
		#region Encryption and Decryption (static members)

		/// <summary>
		/// A single provider with its key and IV fixed at type initialization, so strings encrypted
		/// in one run decrypt in another.
		/// </summary>
		private static DESCryptoServiceProvider des;

		private static Random randomizer;

		static User()
		{
			randomizer = new Random();

			des = new DESCryptoServiceProvider();
			des.Key = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
			des.IV = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };
		}

		/// <summary>
		/// Closing the writer flushes the final padded block into the memory stream. The output is
		/// then each cipher byte in decimal followed by ';', for example bytes 12 and 200 give
		/// "12;200;".
		/// </summary>
		public static string Encrypt(string s)
		{
			MemoryStream msEncrypt = new MemoryStream();
			CryptoStream cs = new CryptoStream(msEncrypt, des.CreateEncryptor(), CryptoStreamMode.Write);
			StreamWriter sw = new StreamWriter(cs);

			sw.Write(s);
			sw.Close();
			cs.Close();

			byte[] bytes = msEncrypt.ToArray();
			msEncrypt.Close();

			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < bytes.Length; i++)
			{
				byte b = bytes[i];

				sb.Append(b);
				sb.Append(';');
			}

			return sb.ToString();
		}

		public static string Decrypt(string s)
		{
			// The trailing ';' from Encrypt leaves an empty last part, which is skipped. A part
			// that is not a number from 0 to 255 makes byte.Parse throw.
			string[] parts = s.Split(new char[] { ';' });
			List<byte> bytesList = new List<byte>();

			foreach (string part in parts)
			{
				if (!string.IsNullOrEmpty(part.Trim()))
				{
					bytesList.Add(byte.Parse(part));
				}
			}

			byte[] bytes = bytesList.ToArray();

			MemoryStream msDecrypt = new MemoryStream(bytes);
			CryptoStream cs = new CryptoStream(msDecrypt, des.CreateDecryptor(), CryptoStreamMode.Read);
			StreamReader sr = new StreamReader(cs);

			string s2 = sr.ReadToEnd();

			sr.Close();
			cs.Close();
			msDecrypt.Close();
			return s2;
		}

		#endregion

		string encryptedType;
		protected UserType? type = null;
		string name;
		string emailNotification;
		string encyptedPassword;

		protected string lastDecryptedPassword = null;

		public string EncryptedType
		{
			get
			{
				return encryptedType;
			}
			set
			{
				encryptedType = value;
			}
		}

		/// <summary>
		/// Excluded from XML, so a deserialized user rebuilds its type from EncryptedType on first
		/// read.
		/// </summary>
		[XmlIgnore]
		public virtual UserType Type
		{
			get
			{
				if (type.HasValue)
				{
					return type.Value;
				}
				else
				{
					// Expects the plaintext "random;type" and uses only the second part.
					string s = Decrypt(encryptedType);
					string[] parts = s.Split(new char[] { ';' });

					int typeInt = int.Parse(parts[1]);
					type = (UserType)typeInt;

					return type.Value;
				}
			}
			set
			{
				type = value;

				// The random prefix from 0 to 9999 makes equal types encrypt to different strings.
				// For example, 42 and type value 3 give "42;3".
				string s = randomizer.Next(10000).ToString() + ";" + ((int)value).ToString();
				encryptedType = Encrypt(s);
			}
		}

		public bool IsAdministrator
		{
			get
			{				
				// Technical support counts as an administrator too.
				return (Type == UserType.TechnicalSupport || 
                        Type == UserType.Administrator);
			}
		}

		public bool IsTechnicalSupport
		{
			get
			{
				return (Type == UserType.TechnicalSupport);
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string EmailNotification
		{
			get
			{
				return emailNotification;
			}
			set
			{
				emailNotification = value;
			}
		}

		public string EncryptedPassword
		{
			get
			{
				return encyptedPassword;
			}
			set
			{
				encyptedPassword = value;
			}
		}

		[XmlIgnore]
		public virtual string Password
		{
			get
			{
                // Once cached, the decrypted password is returned even if EncryptedPassword is
                // changed later.
                if (lastDecryptedPassword == null)
				{
					lastDecryptedPassword = Decrypt(encyptedPassword);
                    return lastDecryptedPassword;
				}
				else
				{
					return lastDecryptedPassword;
				}
			}
			set
			{
				// The value is trimmed before encrypting, so the stored password never has
				// surrounding spaces.
				lastDecryptedPassword = value.Trim();
				encyptedPassword = Encrypt(lastDecryptedPassword);
			}
		}

        public bool PausedAllowed
        {
            get
            {
                return (Type == UserType.TechnicalSupport);
            }
        }

        public bool IsPasswordEmpty
        {
            get
            {
                return string.IsNullOrEmpty(Password);
            }
        }

        string fileName;

        [XmlIgnore]
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

		#region Constructor

		/// <summary>
		/// The parameterless constructor is what XmlSerializer uses. It leaves the type unset until
		/// EncryptedType is assigned.
		/// </summary>
		public User()
		{
			name = null;
			encyptedPassword = null;
		}

		public User(UserType type)
		{
			this.type = type;
			encryptedType = Encrypt(randomizer.Next(10000).ToString() + ";" + ((int)type).ToString());
			name = null;
			encyptedPassword = null;
		}

		#endregion
    }
}
