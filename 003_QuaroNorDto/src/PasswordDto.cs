/*
 * Request bodies for changing, requesting and resetting a password, each paired with a
 * FluentValidation validator stating which input is accepted.
 */
using ServiceStack;
using ServiceStack.FluentValidation;

namespace QuaroNor.Dto {
    [Route("/changepassword", "PUT")]
    public class ChangePasswordDto {

        public ChangePasswordDto(string oldPassword, string newPassword) {
            OldPassword = oldPassword;
            NewPassword = newPassword;
        }

        public string NewPassword { get; set; }
        public string OldPassword { get; set; }
    }

    public class ChangePasswordDtoValidator : AbstractValidator<ChangePasswordDto> {

        public ChangePasswordDtoValidator() {
            RuleFor(r => r.OldPassword).NotEmpty();
            // NotEmpty rejects null, empty and whitespace-only text, and Length is inclusive, so 6
            // and 64 characters pass while 5 or 65 fail.
            RuleFor(r => r.NewPassword).NotEmpty().Length(6, 64);
        }
    }

    [Route("/forgotpassword", "POST")]
    public class ForgotPasswordDto {

        public ForgotPasswordDto(string email) {
            Email = email;
        }

        public string Email { get; set; }
    }
    public class ForgotPasswordDtoValidator : AbstractValidator<ForgotPasswordDto> {

        public ForgotPasswordDtoValidator() {
            // EmailAddress only checks the format; NotEmpty is what rejects a missing value.
            RuleFor(x => x.Email).NotEmpty().EmailAddress();
        }
    }

    [Route("/resetpassword", "PUT")]
    public class ResetPasswordDto {

        public ResetPasswordDto(string newPassword, string hashId) {
            NewPassword = newPassword;
            HashId = hashId;
        }

        public string HashId { get; set; }
        public string NewPassword { get; set; }
    }

    public class ResetPasswordDtoValidator : AbstractValidator<ResetPasswordDto> {

        public ResetPasswordDtoValidator() {
            // HashId only has to be non-empty; whether it names a real reset request is not
            // checked by these rules.
            RuleFor(r => r.HashId).NotEmpty();
            // Same bounds as a changed password, so a 6-character password passes and a
            // 5-character one fails.
            RuleFor(r => r.NewPassword).NotEmpty().Length(6, 64);
        }
    }
}
