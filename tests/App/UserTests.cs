/*
 * Tests user accounts, partly by calling UserManager on an Instrument's disk and partly by driving
 * the booted program through login, logout, password change and user management. The
 * RunningProgram tests tap named controls, wait for screens and footer text, and type through the
 * keyboard, where Type returns the refusal message or null and can check the prompt shown. The
 * last test ends by loading a fresh UserManager to confirm what was written to the users folder.
 */
using System.IO;
using System.Linq;
using IFCApplication;
using Tests.Boot;
using Xunit;

namespace Tests.App
{
    /// <summary>
    /// The user jobs: log in and out, user management and password change through the program's
    /// buttons and keyboard, and the users' files.
    /// </summary>
    public class UserTests
    {
        [Fact]
        public void TheBuiltInAccountIsSavedToAFileOfItsOwnWhenUpdated()
        {
            // No program is booted here; the manager works directly on the instrument's disk.
            using (Instrument instrument = new Instrument())
            {
                UserManager manager = new UserManager();
                manager.Load();
                // Updating the built-in account at index 0 writes it to a file named after it.
                manager.UpdateUser(manager.Users[0]);
                Assert.True(File.Exists(Path.Combine(instrument.Disk, "IFC/Users/user_Technical Support.txt")));
            }
        }

        [Fact]
        public void UsersLogInWithTheirPasswordChangeItAndLogOut()
        {
            // Runs before boot, so both users are on the disk when the login screen lists them.
            using (RunningProgram program = new RunningProgram(delegate
            {
                UserManager manager = new UserManager();
                manager.Load();
                manager.AddUser(NewUser("alice", UserType.Administrator, "1234"));
                manager.AddUser(NewUser("bob", UserType.Normal, ""));
            }))
            {
                program.Tap(Screens.None, "userButton");
                program.Reach(Screens.UserLogin);
                Assert.Equal(new[] { "alice", "bob" }, program.Listed(Screens.UserLogin, "userList"));
                program.TapItem(Screens.UserLogin, "userList", "alice");
                // A wrong password is refused with a message and leaves nobody logged in.
                Assert.Equal("Wrong password", program.Type("9999", "Enter password for alice"));
                Assert.False(program.Run((f, c) => c.IsLoggedIn));
                Assert.Null(program.Type("1234", "Enter password for alice"));
                program.Reach(Screens.EjectLoad);
                Footer(program, "alice", "LOGOUT");

                // Tools > Edit User: the new password is saved and is the one that logs in next.
                program.Tap(Screens.None, "toolButton");
                program.Reach(Screens.Tools);
                program.Tap(Screens.Tools, "passwordButton");
                program.Reach(Screens.EditUser);
                program.Tap(Screens.EditUser, "passwordButton");
                // A two-digit password is refused (only the refusal is checked); five digits are
                // accepted.
                Assert.NotNull(program.Type("12", "Edit password for alice"));
                Assert.Null(program.Type("56789", "Edit password for alice"));
                // The label masks the password with one square per character.
                program.Shows(Screens.EditUser, "labelPassword", "\u25a0\u25a0\u25a0\u25a0\u25a0");
                program.Tap(Screens.EditUser, "saveButton");
                program.Reach(Screens.Tools);
                program.Tap(Screens.Tools, "backButton");
                program.Reach(Screens.EjectLoad);

                program.Tap(Screens.None, "userButton");
                program.Reach(Screens.UserLogout);
                program.Tap(Screens.UserLogout, "fluidButtonLogout");
                program.Reach(Screens.EjectLoad);
                Footer(program, "No user logged in", "LOGIN");
                // Logging out puts back the same DefaultUser object as the current user.
                Assert.True(program.Run((f, c) => c.CurrentUser == c.DefaultUser));

                program.Tap(Screens.None, "userButton");
                program.Reach(Screens.UserLogin);
                program.TapItem(Screens.UserLogin, "userList", "alice");
                // After the change the old password fails and the new one logs in.
                Assert.Equal("Wrong password", program.Type("1234", "Enter password for alice"));
                Assert.Null(program.Type("56789", "Enter password for alice"));
                Footer(program, "alice", "LOGOUT");

                // A user without a password is logged in when chosen.
                program.Tap(Screens.None, "userButton");
                program.Reach(Screens.UserLogout);
                program.Tap(Screens.UserLogout, "fluidButtonLogout");
                Footer(program, "No user logged in", "LOGIN");
                program.Tap(Screens.None, "userButton");
                program.Reach(Screens.UserLogin);
                // Bob has an empty password, so tapping his name logs him in without a prompt.
                program.TapItem(Screens.UserLogin, "userList", "bob");
                Footer(program, "bob", "LOGOUT");
            }
        }

        [Fact]
        public void TechnicalSupportAddsEditsAndDeletesUsers()
        {
            using (RunningProgram program = new RunningProgram())
            {
                string users = Path.Combine(program.Instrument.Disk, "IFC/Users");

                // The first user comes from the built-in account, shown after six taps on the login screen.
                program.Tap(Screens.None, "userButton");
                program.Reach(Screens.UserLogin);
                // The built-in account is not listed until the hidden corner is touched.
                Assert.Empty(program.Listed(Screens.UserLogin, "userList"));
                program.LogInAsTechnicalSupport();
                Footer(program, "Technical Support", "LOGOUT");
                program.Tap(Screens.None, "toolButton");
                program.Reach(Screens.Tools);
                program.Tap(Screens.Tools, "userButton");
                program.Reach(Screens.ManagerUsers);

                program.Tap(Screens.ManagerUsers, "fluidButtonAddUser");
                Assert.Equal("The user name is empty", program.Type("", "Type new user name"));
                Assert.Null(program.Type("alice", "Type new user name"));
                program.Reach(Screens.EditUser);
                program.Tap(Screens.EditUser, "passwordButton");
                Assert.Null(program.Type("1234", "Edit password for alice"));
                program.Shows(Screens.EditUser, "labelPassword", "\u25a0\u25a0\u25a0\u25a0");
                program.Tap(Screens.EditUser, "adminRadioButton");
                program.Tap(Screens.EditUser, "saveButton");
                program.Reach(Screens.ManagerUsers);
                program.Tap(Screens.ManagerUsers, "fluidButtonAddUser");
                // A second user with an existing name is refused.
                Assert.Equal("There is already a user named alice", program.Type("alice", "Type new user name"));
                Assert.Null(program.Type("bob", "Type new user name"));
                program.Reach(Screens.EditUser);
                // Bob is saved without a password and keeps the Normal type, which is checked
                // after reloading.
                program.Tap(Screens.EditUser, "saveButton");
                program.Reach(Screens.ManagerUsers);
                Assert.Equal(new[] { "Technical Support", "alice", "bob" }, program.Listed(Screens.ManagerUsers, "userList"));

                // Edit bob: SMS notification by phone number and carrier, a new name.
                program.TapItem(Screens.ManagerUsers, "userList", "bob");
                program.Reach(Screens.EditUser);
                program.Tap(Screens.EditUser, "emailNotificationButton");
                program.Reach(Screens.ChooseEmailNotification);
                program.Tap(Screens.ChooseEmailNotification, "smsAddressButton");
                // The phone number leads to the carrier list, and the notification address becomes
                // the number joined to the chosen carrier's domain.
                Assert.Null(program.Type("5552222333", "Enter phone number"));
                program.Reach(Screens.ChooseCellularProvider);
                program.TapItem(Screens.ChooseCellularProvider, "providerList", "Verizon");
                program.Reach(Screens.EditUser);
                program.Tap(Screens.EditUser, "nameButton");
                Assert.Null(program.Type("bobby", "Type new user name for bob"));
                program.Shows(Screens.EditUser, "labelName", "bobby");
                program.Shows(Screens.EditUser, "labelEmailNotification", "5552222333@vtext.com");
                program.Tap(Screens.EditUser, "saveButton");
                program.Reach(Screens.ManagerUsers);

                // Delete alice after the confirmation.
                program.TapItem(Screens.ManagerUsers, "userList", "alice");
                program.Reach(Screens.EditUser);
                program.Tap(Screens.EditUser, "deleteUserButton");
                program.Reach(Screens.GenericConfirm);
                program.Tap(Screens.GenericConfirm, "runButton");
                program.Reach(Screens.ManagerUsers);
                Assert.Equal(new[] { "Technical Support", "bobby" }, program.Listed(Screens.ManagerUsers, "userList"));

                // Alice's file was deleted and bob's was renamed to bobby; the built-in account
                // was not updated in this test, so it has no file here.
                Assert.Equal(new[] { "user_bobby.txt" }, Directory.GetFiles(users).Select(Path.GetFileName));
                // A new manager loads from disk; the built-in account comes first, so bobby is at
                // index 1.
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

        /// <summary>Waits for the footer to show the user and the label of its user button.</summary>
        static void Footer(RunningProgram program, string name, string button)
        {
            program.Shows(Screens.None, "labelUserName", name);
            program.Shows(Screens.None, "userButton", button);
        }
    }
}
