/*
 * Lets the signed-in user set a signature password. Each input event re-rates the password and its
 * repeat and sets their CSS classes; save checks both again and stores only the SHA-512 hash in
 * the user's setting. checkPassword1 reruns checkPassword2 because a changed password can turn a
 * matching repeat into a mismatch. OnInitialized loads the current setting once into
 * UserSettingsSystemData, which also carries the messages shown after saving.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.Config;
using PelleNia.Tissue.TissueServer.TissueServerClassLibrary.V2.Data.DataEntry;
using PelleNia.Tissue.TissueServer.TissueServerDataAccess.Models;
using Syncfusion.Blazor.Buttons;
using Syncfusion.Blazor.Inputs;

namespace PelleNia.Tissue.TissueServer.TissueWebApp.Pages.Settings
{
    /// <summary>
    /// Pairs the user's loaded setting with the success and error texts the page shows after a save
    /// attempt.
    /// </summary>
    public class UserSettingsSystemObject
    {
        public UserSetting CurrentUserSetting { get; set; }

        public string UI_Response { get; set; }

        public string UI_ErrorResponse { get; set; }
    }

    /// <summary>
    /// Signature password of the signed-in user: checked against the rules while typed, stored as
    /// its SHA-512 hash in UserSettings.SignaturePW when it keeps them and the repeat matches.
    /// </summary>
    public class SignaturePWComponentBase : ComponentBase
    {
        /// <summary>
        /// The same text appears in the live hint and in the save error, so both name the same
        /// rules.
        /// </summary>
        private const string Rules = "mindestens 8 Zeichen, ein Großbuchstabe, ein Kleinbuchstabe, eine Ziffer, ein Sonderzeichen (@$!%*?&)";

        [Inject] protected IHttpContextAccessor HttpContextAccessor { get; set; }

        protected UserSettingsManagement UserSettingsManagement { get; set; }

        protected PasswordManagement PasswordManagement { get; set; }

        protected UserSettingsSystemObject UserSettingsSystemData { get; set; }

        protected string Password { get; set; }

        protected string ConfirmPassword { get; set; }

        /// <summary>
        /// Takes no-password when empty, and strong-password or weak-password as the checks decide.
        /// </summary>
        protected string PasswordCssClass { get; set; } = "no-password";

        protected string ConfirmPasswordCssClass { get; set; } = "no-password";

        protected string ComplexityResult { get; set; }

        /// <summary>
        /// Starts disabled and stays disabled while the password box is empty.
        /// </summary>
        protected bool saveBtnDisabled { get; set; } = true;

        protected SfTextBox SfTBPWUnhashed { get; set; }

        protected SfTextBox SfTBPW { get; set; }

        protected SfButton SfSaveButton { get; set; }

        protected override void OnInitialized()
        {
            UserSettingsManagement = new UserSettingsManagement(HttpContextAccessor);
            PasswordManagement = new PasswordManagement(HttpContextAccessor);
            UserSettingsSystemData = new UserSettingsSystemObject { CurrentUserSetting = UserSettingsManagement.GetCurrentUserSetting() };
        }

        protected void checkPassword1(ChangeEventArgs e)
        {
            Password = e.Value?.ToString();
            var complex = PasswordManagement.IsPasswordComplex(Password);
            // Empty gives no-password with no message; a password IsPasswordComplex rejects gives
            // weak-password with the rules; an accepted one gives strong-password.
            PasswordCssClass = string.IsNullOrEmpty(Password) ? "no-password" : complex ? "strong-password" : "weak-password";
            ComplexityResult = string.IsNullOrEmpty(Password) ? "" : complex ? "Passwort erfüllt die Regeln." : "Passwort zu schwach: " + Rules;
            // Save is enabled for any non-empty password, even a weak one; save itself refuses
            // that case with a message.
            saveBtnDisabled = string.IsNullOrEmpty(Password);
            // Re-rates the repeat against the new password, using the repeat already typed.
            checkPassword2(new ChangeEventArgs { Value = ConfirmPassword });
        }

        protected void checkPassword2(ChangeEventArgs e)
        {
            ConfirmPassword = e.Value?.ToString();
            // Ordinal string equality; an empty repeat counts as neutral rather than as a
            // mismatch.
            ConfirmPasswordCssClass = string.IsNullOrEmpty(ConfirmPassword) ? "no-password" : ConfirmPassword == Password ? "strong-password" : "weak-password";
        }

        protected void save()
        {
            var data = UserSettingsSystemData;
            // Clears both messages, so only the outcome of this attempt is shown.
            data.UI_Response = data.UI_ErrorResponse = "";
            if (!PasswordManagement.IsPasswordComplex(Password))
                data.UI_ErrorResponse = "Nicht gespeichert, das Passwort erfüllt die Regeln nicht: " + Rules;
            else if (ConfirmPassword != Password)
                data.UI_ErrorResponse = "Nicht gespeichert, die Wiederholung weicht vom Passwort ab.";
            else
            {
                // Only the hash goes into the setting; the plain text stays in the component's
                // Password property.
                data.CurrentUserSetting.SignaturePw = PasswordManagement.ComputeSha512Hash(Password);
                UserSettingsManagement.Save(data.CurrentUserSetting);
                data.UI_Response = "Signatur-Passwort gespeichert.";
            }
        }
    }
}
