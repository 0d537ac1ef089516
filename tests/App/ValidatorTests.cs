/*
 * Checks the keyboard validators against an AppContext whose constructor never runs, so only the
 * fields they read are set, by reflection. The user manager holds one user, alice, and the script
 * manager holds two scripts, Prime and Wash. Each test may first put an edit key into the context,
 * then builds a validator and passes text through Accepts.
 */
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
        /// <summary>
        /// Every field of this context not set through Set keeps its default value, so any other
        /// field a validator reads is null.
        /// </summary>
        readonly AppContext context;
        readonly User alice = new User();
        /// <summary>
        /// Kept in a field so the script-name test can make this same object the script being
        /// edited.
        /// </summary>
        readonly Script prime = new Script("Prime");

        /// <summary>
        /// A context with only the managers and values the validators read: its constructor starts
        /// the whole program (automation server, UDP, threads).
        /// </summary>
        public ValidatorTests()
        {
            // GetUninitializedObject runs neither the constructor nor the field initializers, so
            // the three Set calls below must come before the managers or the indexer are touched.
            context = (AppContext)FormatterServices.GetUninitializedObject(typeof(AppContext));
            Set("tempValues", new Dictionary<string, object>());
            Set("userManager", new UserManager());
            Set("scriptManager", new ScriptManager());
            alice.Name = "alice";
            context.UserManager.Users.Add(alice);
            context.ScriptManager.Scripts.Add(prime);
            context.ScriptManager.Scripts.Add(new Script("Wash"));
        }

        void Set(string field, object value)
        {
            // GetField returns null for a misspelled or renamed field, and SetValue on that null
            // then throws NullReferenceException.
            typeof(AppContext).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(context, value);
        }

        static bool Accepts(IKeyboardValidator validator, string text)
        {
            string error, warning;
            bool valid = validator.Validate(text, out error, out warning);
            // Besides returning validity, this asserts that a rejection always comes with an error
            // and an acceptance never does; the warning is not checked.
            Assert.Equal(valid, error == null);
            return valid;
        }

        // One case for each rule that no job test takes through the program's keyboard.

        [Fact]
        public void BarcodeHasOnlyDigits()
        {
            Assert.False(Accepts(new BarcodeValidator(), "01234a6789"));
        }

        [Theory]
        [InlineData("65536")]
        [InlineData("25a")]
        public void PortIsANumberFrom1To65535(string text)
        {
            Assert.False(Accepts(new IPPortValidator(context), text));
        }

        [Theory]
        [InlineData("IPAddress", "256.1.1.1", false)]
        [InlineData("MaskAddress", "255.255.0", false)]
        [InlineData("DNSAddress", "", true)]
        [InlineData("DNSAddress", "8.8.8", false)]
        [InlineData("NetworkName", "m48-1", true)]
        [InlineData("NetworkName", " ", false)]
        [InlineData("MailServerAddress", "smtp.lab.local", true)]
        public void EachNetworkFieldHasItsOwnRule(string field, string text, bool valid)
        {
            // EditField picks the rule that the one IPAddressValidator applies, so an empty text
            // passes for DNSAddress while "8.8.8" fails.
            context["EditField"] = field;
            Assert.Equal(valid, Accepts(new IPAddressValidator(context), text));
        }

        [Fact]
        public void UserNamesAreFileNamesAndTheEditedUserMayKeepItsOwn()
        {
            Assert.False(Accepts(new NewUserNameValidator(context), "a/b"));
            // alice is the edited user, so "Alice", her own name in another case, is accepted
            // rather than taken for a clash.
            context["EditUser"] = alice;
            Assert.True(Accepts(new UserNameValidator(context), "Alice"));
        }

        [Theory]
        [InlineData("prime", true)]
        [InlineData("WASH", false)]
        [InlineData("a:b", false)]
        public void ScriptNameIsAFreeFileName(string text, bool valid)
        {
            // With prime as the edited script, "prime" passes as its own name, "WASH" clashes with
            // Wash despite the case, and "a:b" is not a file name.
            context["EditScript"] = prime;
            Assert.Equal(valid, Accepts(new ScriptNameValidator(context), text));
        }
    }
}
