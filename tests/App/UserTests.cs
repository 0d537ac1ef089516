using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using IFCApplication;
using MobileUI;
using Tests.Boot;
using Xunit;
using static Tests.App.RunningProgram;

namespace Tests.App
{
    /// <summary>
    /// The user jobs: the users' files, and log in and out, user management and password change
    /// through the program's buttons and keyboard. The helpers below run in the program's domain.
    /// </summary>
    public class UserTests
    {
        [Fact]
        public void UsersWrittenByTheManagerAreReadBackByTheNextStart()
        {
            using (Instrument instrument = new Instrument())
            {
                UserManager manager = new UserManager();
                manager.Load();
                manager.AddUser(NewUser("alice", UserType.Administrator, "1234"));
                User bob = NewUser("bob", UserType.Normal, "");
                manager.AddUser(bob);
                bob.Name = "bobby";
                bob.EmailNotification = "5552222333@vtext.com";
                manager.UpdateUser(bob);
                User carol = NewUser("carol", UserType.Normal, "");
                manager.AddUser(carol);
                manager.DeleteUser(carol);

                UserManager next = new UserManager();
                next.Load();
                Assert.Equal(new[] { "Technical Support", "alice", "bobby" }, next.Users.Select(u => u.Name).OrderBy(n => n, StringComparer.Ordinal));
                User alice = next.Users.Single(u => u.Name == "alice");
                Assert.Equal(UserType.Administrator, alice.Type);
                Assert.True(next.Authenticate(alice, "1234"));
                Assert.False(next.Authenticate(alice, "9999"));
                User bobby = next.Users.Single(u => u.Name == "bobby");
                Assert.Equal(UserType.Normal, bobby.Type);
                Assert.True(bobby.IsPasswordEmpty);
                Assert.Equal("5552222333@vtext.com", bobby.EmailNotification);
                Assert.Equal(new[] { "user_alice.txt", "user_bobby.txt" }, Directory.GetFiles(Path.Combine(instrument.Disk, "IFC/Users")).Select(Path.GetFileName).OrderBy(n => n));

                // The built-in account has no file to replace.
                next.UpdateUser(next.Users[0]);
                Assert.True(File.Exists(Path.Combine(instrument.Disk, "IFC/Users/user_Technical Support.txt")));
            }
        }

        [Fact]
        public void UsersLogInWithTheirPasswordChangeItAndLogOut()
        {
            using (RunningProgram program = new RunningProgram(delegate
            {
                UserManager manager = new UserManager();
                manager.Load();
                manager.AddUser(NewUser("alice", UserType.Administrator, "1234"));
                manager.AddUser(NewUser("bob", UserType.Normal, ""));
            }))
            {
                program.Run((f, c) => Press(f, Field(f, "userButton")));
                Assert.StartsWith("UserLogin", program.WaitFor(Screens.UserLogin, ScreenStates.None, 5));
                Assert.Equal("alice bob", program.Run((f, c) => Items(f, Screens.UserLogin, "userList")));
                program.Run((f, c) => PressItem(f, Screens.UserLogin, "userList", "alice"));
                Assert.Equal("Wrong password", program.Run((f, c) => Type(f, "Enter password for alice", "9999")));
                Assert.False(program.Run((f, c) => c.IsLoggedIn));
                Assert.Null(program.Run((f, c) => Type(f, "Enter password for alice", "1234")));
                program.WaitFor(Screens.EjectLoad, ScreenStates.None, 5);
                Assert.Equal("alice LOGOUT", program.Run((f, c) => WaitForFooter(f, "alice")));

                // Tools > Edit User: the new password is saved and is the one that logs in next.
                program.Run((f, c) => Press(f, Field(f, "toolButton")));
                program.WaitFor(Screens.Tools, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.Tools, "passwordButton"));
                program.WaitFor(Screens.EditUser, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.EditUser, "passwordButton"));
                Assert.NotNull(program.Run((f, c) => Type(f, "Edit password for alice", "12")));
                Assert.Null(program.Run((f, c) => Type(f, "Edit password for alice", "56789")));
                Assert.Equal("\u25a0\u25a0\u25a0\u25a0\u25a0", program.Run((f, c) => WaitForText(f, Screens.EditUser, "labelPassword", "\u25a0\u25a0\u25a0\u25a0\u25a0")));
                program.Run((f, c) => PressButton(f, Screens.EditUser, "saveButton"));
                Assert.StartsWith("Tools", program.WaitFor(Screens.Tools, ScreenStates.None, 5));
                program.Run((f, c) => PressButton(f, Screens.Tools, "backButton"));
                program.WaitFor(Screens.EjectLoad, ScreenStates.None, 5);

                program.Run((f, c) => Press(f, Field(f, "userButton")));
                program.WaitFor(Screens.UserLogout, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.UserLogout, "fluidButtonLogout"));
                program.WaitFor(Screens.EjectLoad, ScreenStates.None, 5);
                Assert.Equal("No user logged in LOGIN", program.Run((f, c) => WaitForFooter(f, "No user logged in")));
                Assert.True(program.Run((f, c) => c.CurrentUser == c.DefaultUser));

                program.Run((f, c) => Press(f, Field(f, "userButton")));
                program.WaitFor(Screens.UserLogin, ScreenStates.None, 5);
                program.Run((f, c) => PressItem(f, Screens.UserLogin, "userList", "alice"));
                Assert.Equal("Wrong password", program.Run((f, c) => Type(f, "Enter password for alice", "1234")));
                Assert.Null(program.Run((f, c) => Type(f, "Enter password for alice", "56789")));
                Assert.Equal("alice LOGOUT", program.Run((f, c) => WaitForFooter(f, "alice")));

                // A user without a password is logged in when chosen.
                program.Run((f, c) => Press(f, Field(f, "userButton")));
                program.WaitFor(Screens.UserLogout, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.UserLogout, "fluidButtonLogout"));
                program.Run((f, c) => WaitForFooter(f, "No user logged in"));
                program.Run((f, c) => Press(f, Field(f, "userButton")));
                program.WaitFor(Screens.UserLogin, ScreenStates.None, 5);
                program.Run((f, c) => PressItem(f, Screens.UserLogin, "userList", "bob"));
                Assert.Equal("bob LOGOUT", program.Run((f, c) => WaitForFooter(f, "bob")));
            }
        }

        [Fact]
        public void TechnicalSupportAddsEditsAndDeletesUsers()
        {
            using (RunningProgram program = new RunningProgram())
            {
                string users = Path.Combine(program.Instrument.Disk, "IFC/Users");

                // The first user comes from the built-in account, shown after six taps on the login screen.
                program.Run((f, c) => Press(f, Field(f, "userButton")));
                program.WaitFor(Screens.UserLogin, ScreenStates.None, 5);
                Assert.Equal("", program.Run((f, c) => Items(f, Screens.UserLogin, "userList")));
                program.Run((f, c) => TapSecretPanel(f, 6));
                program.Run((f, c) => PressItem(f, Screens.UserLogin, "userList", "Technical Support"));
                Assert.Null(program.Run((f, c) => Type(f, "Enter password for Technical Support", "000000")));
                program.Run((f, c) => WaitForFooter(f, "Technical Support"));
                program.Run((f, c) => Press(f, Field(f, "toolButton")));
                program.WaitFor(Screens.Tools, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.Tools, "userButton"));
                program.WaitFor(Screens.ManagerUsers, ScreenStates.None, 5);

                program.Run((f, c) => PressButton(f, Screens.ManagerUsers, "fluidButtonAddUser"));
                Assert.Equal("The user name is empty", program.Run((f, c) => Type(f, "Type new user name", "")));
                Assert.Null(program.Run((f, c) => Type(f, "Type new user name", "alice")));
                program.WaitFor(Screens.EditUser, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.EditUser, "passwordButton"));
                Assert.Null(program.Run((f, c) => Type(f, "Edit password for alice", "1234")));
                program.Run((f, c) => WaitForText(f, Screens.EditUser, "labelPassword", "\u25a0\u25a0\u25a0\u25a0"));
                program.Run((f, c) => PressButton(f, Screens.EditUser, "adminRadioButton"));
                program.Run((f, c) => PressButton(f, Screens.EditUser, "saveButton"));
                program.WaitFor(Screens.ManagerUsers, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.ManagerUsers, "fluidButtonAddUser"));
                Assert.Equal("There is already a user named alice", program.Run((f, c) => Type(f, "Type new user name", "alice")));
                Assert.Null(program.Run((f, c) => Type(f, "Type new user name", "bob")));
                program.WaitFor(Screens.EditUser, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.EditUser, "saveButton"));
                program.WaitFor(Screens.ManagerUsers, ScreenStates.None, 5);
                Assert.Equal("Technical Support alice bob", program.Run((f, c) => Items(f, Screens.ManagerUsers, "userList")));

                // Edit bob: SMS notification by phone number and carrier, a new name.
                program.Run((f, c) => PressItem(f, Screens.ManagerUsers, "userList", "bob"));
                program.WaitFor(Screens.EditUser, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.EditUser, "emailNotificationButton"));
                program.WaitFor(Screens.ChooseEmailNotification, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.ChooseEmailNotification, "smsAddressButton"));
                Assert.Null(program.Run((f, c) => Type(f, "Enter phone number", "5552222333")));
                program.WaitFor(Screens.ChooseCellularProvider, ScreenStates.None, 5);
                program.Run((f, c) => PressItem(f, Screens.ChooseCellularProvider, "providerList", "Verizon"));
                program.WaitFor(Screens.EditUser, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.EditUser, "nameButton"));
                Assert.Null(program.Run((f, c) => Type(f, "Type new user name for bob", "bobby")));
                Assert.Equal("bobby", program.Run((f, c) => WaitForText(f, Screens.EditUser, "labelName", "bobby")));
                Assert.Equal("5552222333@vtext.com", program.Run((f, c) => WaitForText(f, Screens.EditUser, "labelEmailNotification", "5552222333@vtext.com")));
                program.Run((f, c) => PressButton(f, Screens.EditUser, "saveButton"));
                program.WaitFor(Screens.ManagerUsers, ScreenStates.None, 5);

                // Delete alice after the confirmation.
                program.Run((f, c) => PressItem(f, Screens.ManagerUsers, "userList", "alice"));
                program.WaitFor(Screens.EditUser, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.EditUser, "deleteUserButton"));
                program.WaitFor(Screens.GenericConfirm, ScreenStates.None, 5);
                program.Run((f, c) => PressButton(f, Screens.GenericConfirm, "runButton"));
                program.WaitFor(Screens.ManagerUsers, ScreenStates.None, 5);
                Assert.Equal("Technical Support bobby", program.Run((f, c) => Items(f, Screens.ManagerUsers, "userList")));

                Assert.Equal(new[] { "user_bobby.txt" }, Directory.GetFiles(users).Select(Path.GetFileName));
                UserManager next = new UserManager();
                next.Load();
                User bobby = next.Users[1];
                Assert.Equal("bobby", bobby.Name);
                Assert.Equal("5552222333@vtext.com", bobby.EmailNotification);
                Assert.Equal(UserType.Normal, bobby.Type);
            }
        }

        static User NewUser(string name, UserType type, string password)
        {
            User user = new User();
            user.Name = name;
            user.Type = type;
            user.Password = password;
            return user;
        }

        static bool Press(RootForm form, object control)
        {
            return Tap(form, control, 2, 2);
        }

        static bool PressButton(RootForm form, Screens screen, string button)
        {
            return Press(form, Field(Screen(form, screen), button));
        }

        static string Label(object item)
        {
            return item is User ? ((User)item).Name : ((CellularProviderInfo)item).Provider.ToString();
        }

        /// <summary>The labels of a screen's paged list, in order.</summary>
        static string Items(RootForm form, Screens screen, string list)
        {
            return (string)form.Invoke((Func<string>)(() => string.Join(" ", ((FluidPagedList)Field(Screen(form, screen), list)).Items.Select(Label))));
        }

        /// <summary>Taps the item of a screen's paged list (on its first page) that has that label.</summary>
        static bool PressItem(RootForm form, Screens screen, string list, string label)
        {
            FluidPagedList items = (FluidPagedList)Field(Screen(form, screen), list);
            int slot = (int)form.Invoke((Func<int>)(() => items.Items.FindIndex(i => Label(i) == label)));
            Assert.True(slot >= 0, label + " is not listed");
            return TapCell(form, items, slot);
        }

        static bool TapSecretPanel(RootForm form, int taps)
        {
            Control panel = (Control)Field(Screen(form, Screens.UserLogin), "panelSecret");
            for (int i = 0; i < taps; i++)
                Tap(form, panel, 2, 2);
            return true;
        }

        /// <summary>
        /// Waits for the keyboard to ask the question, clears its text, types the text on its keys
        /// and presses its OK button; returns the error it then shows (null once accepted).
        /// </summary>
        static string Type(RootForm form, string question, string text)
        {
            FluidKeyboard keyboard = (FluidKeyboard)Field(form, "keyboard");
            for (DateTime end = DateTime.Now.AddSeconds(5); !(bool)form.Invoke((Func<bool>)(() => form.Controls.Contains(keyboard) && (string)Field(keyboard, "message") == question)); Thread.Sleep(50))
                Assert.True(DateTime.Now < end, "The keyboard does not ask: " + question);
            form.Invoke((Action)delegate
            {
                Control[] keys = keyboard.Controls.Cast<Control>().ToArray();
                while (keyboard.EditText.Length > 0)
                    Tests.MobileUI.Touch.Tap(keys.First(k => (string)k.Tag == "DEL"), 2, 2);
                foreach (char key in text)
                    Tests.MobileUI.Touch.Tap(keys.First(k => (string)k.Tag == key.ToString()), 2, 2);
                Tests.MobileUI.Touch.Tap((Control)Field(keyboard, "okButton"), 2, 2);
            });
            return (string)Field(keyboard, "errorText");
        }

        /// <summary>Waits for a label of a screen to show the text; returns what it shows.</summary>
        static string WaitForText(RootForm form, Screens screen, string label, string text)
        {
            Control control = (Control)Field(Screen(form, screen), label);
            string shown = null;
            for (DateTime end = DateTime.Now.AddSeconds(5); DateTime.Now < end && shown != text; Thread.Sleep(50))
                shown = (string)form.Invoke((Func<string>)(() => control.Text));
            return shown;
        }

        /// <summary>Waits for the footer to show the user; returns its name and button labels.</summary>
        static string WaitForFooter(RootForm form, string name)
        {
            string footer = null;
            for (DateTime end = DateTime.Now.AddSeconds(5); DateTime.Now < end && footer != name; Thread.Sleep(50))
                footer = ((Control)Field(form, "labelUserName")).Text;
            return footer + " " + ((Control)Field(form, "userButton")).Text;
        }
    }
}
