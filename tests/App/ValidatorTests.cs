using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using IFCApplication;
using MobileUI;
using Xunit;
using AppContext = IFCApplication.AppContext;

namespace Tests.App
{
    public class ValidatorTests
    {
        readonly AppContext context;
        readonly User alice = new User(), carol = new User();
        readonly Script prime = new Script("Prime");

        /// <summary>
        /// A context with only the managers and values the validators read: its constructor starts
        /// the whole program (automation server, UDP, threads).
        /// </summary>
        public ValidatorTests()
        {
            context = (AppContext)FormatterServices.GetUninitializedObject(typeof(AppContext));
            Set("tempValues", new Dictionary<string, object>());
            Set("userManager", new UserManager());
            Set("scriptManager", new ScriptManager());
            alice.Name = "alice";
            alice.Password = "1234";
            carol.Name = "carol";
            context.UserManager.Users.Add(alice);
            context.UserManager.Users.Add(carol);
            context.ScriptManager.Scripts.Add(prime);
            context.ScriptManager.Scripts.Add(new Script("Wash"));
        }

        void Set(string field, object value)
        {
            typeof(AppContext).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(context, value);
        }

        static bool Accepts(IKeyboardValidator validator, string text)
        {
            string error, warning;
            bool valid = validator.Validate(text, out error, out warning);
            Assert.Equal(valid, error == null);
            return valid;
        }

        [Theory]
        [InlineData("0123456789", true)]
        [InlineData("012345678", false)]
        [InlineData("01234567890", false)]
        [InlineData("01234a6789", false)]
        [InlineData("", false)]
        public void BarcodeHasTenDigits(string text, bool valid)
        {
            Assert.Equal(valid, Accepts(new BarcodeValidator(), text));
        }

        [Theory]
        [InlineData("1", true)]
        [InlineData("65535", true)]
        [InlineData("0", false)]
        [InlineData("65536", false)]
        [InlineData("25a", false)]
        public void PortIsFrom1To65535(string text, bool valid)
        {
            Assert.Equal(valid, Accepts(new IPPortValidator(context), text));
        }

        [Theory]
        [InlineData("IPAddress", "192.168.1.10", true)]
        [InlineData("IPAddress", "192.168.1", false)]
        [InlineData("IPAddress", "256.1.1.1", false)]
        [InlineData("IPAddress", "", false)]
        [InlineData("MaskAddress", "255.255.252.0", true)]
        [InlineData("MaskAddress", "255.0.255.0", false)]
        [InlineData("DNSAddress", "", true)]
        [InlineData("DNSAddress", "8.8.8", false)]
        [InlineData("TopazAddress", "", true)]
        [InlineData("TopazAddress", "db.lab\\SQLEXPRESS,1433", true)]
        [InlineData("TopazAddress", "db;Password=x", false)]
        [InlineData("NetworkName", "m48-1", true)]
        [InlineData("NetworkName", " ", false)]
        [InlineData("NetworkName", "a|b", false)]
        [InlineData("MailServerAddress", "", true)]
        [InlineData("MailServerAddress", "smtp.lab.local", true)]
        [InlineData("MailServerAddress", "smtp lab", false)]
        public void EachNetworkFieldHasItsOwnRule(string field, string text, bool valid)
        {
            context["EditField"] = field;
            Assert.Equal(valid, Accepts(new IPAddressValidator(context), text));
        }

        [Fact]
        public void LoginPasswordIsTheUsersAndIsKeptForTheLogin()
        {
            context["LoginUser"] = alice;
            LoginPasswordValidator validator = new LoginPasswordValidator(context);

            Assert.False(Accepts(validator, "9999"));
            Assert.Null(context["LoginPassword"]);
            Assert.True(Accepts(validator, "1234"));
            Assert.Equal("1234", context["LoginPassword"]);
        }

        [Fact]
        public void PasswordHasTheMinimumLengthAndIsKept()
        {
            PasswordValidator validator = new PasswordValidator(context);

            Assert.False(Accepts(validator, " 123 "));
            Assert.True(Accepts(validator, "5678"));
            Assert.Equal("5678", context["Password"]);
        }

        [Theory]
        [InlineData("bob", true)]
        [InlineData(" ", false)]
        [InlineData("a/b", false)]
        [InlineData("ALICE", false)]
        public void NewUserNameIsAFreeFileName(string text, bool valid)
        {
            Assert.Equal(valid, Accepts(new NewUserNameValidator(context), text));
        }

        [Theory]
        [InlineData("Alice", true)]
        [InlineData("carol", false)]
        [InlineData("", false)]
        public void UserNameMayStayTheEditedUsers(string text, bool valid)
        {
            context["EditUser"] = alice;
            Assert.Equal(valid, Accepts(new UserNameValidator(context), text));
        }

        [Theory]
        [InlineData("prime", true)]
        [InlineData("Rinse", true)]
        [InlineData("WASH", false)]
        [InlineData("", false)]
        [InlineData("a:b", false)]
        public void ScriptNameIsAFreeFileName(string text, bool valid)
        {
            context["EditScript"] = prime;
            Assert.Equal(valid, Accepts(new ScriptNameValidator(context), text));
        }
    }
}
