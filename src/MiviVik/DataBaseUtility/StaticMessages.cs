/*
 * Keeps the user-facing message texts as static readonly strings. Unlike const values, these are
 * read at run time rather than copied into callers, so editing a text needs only this assembly
 * rebuilt. Many texts contain the literal token @Type, and nothing here replaces it.
 */
namespace MiviVik.DataBaseUtility
{
    public static class StaticMessages
    {
        public static readonly string AlreadyExists = "@Type already Exists";
        public static readonly string NoDataToAdd = "No data to add form";
        public static readonly string NoDataFound = "No @Type found";
        public static readonly string DataAdded = "@Type added.";
        public static readonly string DataAddedPendingForApproval = "@Type added. Pending for Approval";
        public static readonly string DataNotAdded = "@Type not added.";
        public static readonly string DataReceived = "@Type received.";
        public static readonly string DataNotReceived = "@Type not received. Please contact administrator";
        public static readonly string DataUpdated = "@Type updated.";
        public static readonly string DataNotUpdated = "@Type not updated.";
        public static readonly string DataDeleted = "@Type deleted.";
        public static readonly string DataNotDeleted = "@Type not deleted.";
        public static readonly string DataActive = "@Type mark as active.";
        public static readonly string DataNotActive = "@Type mark as non active.";
        public static readonly string DataLimitActive = "You have reached the limit of paid @Type.";
        public static readonly string NoPermission = "You don't have permission for this action.";
        public static readonly string UserIdPasswordWrong = "Userid and password are incorrect.";
        public static readonly string UserIdPasswordSuccess = "Login Successfull.";
        public static readonly string UserRegister = "User Register Successfull.";
        public static readonly string DataAlreadyExist = "@Type already exist.";
        public static readonly string OTPSent = "OTP has sent on register mobile number";
        public static readonly string ResetSentEmail = "Reset link shared on register email";
        public static readonly string ResetNotSentEmail = "Reset link not shared on register email";
        public static readonly string OTPNotSentEmail = "OTP has not sent on register email";
        public static readonly string OTPExpire = "OTP expired! Please regenrate.";
        public static readonly string OTPVerify = "Otp verified.";
        public static readonly string OTPNotVerify = "Otp not verified.";
        public static readonly string OTPWrong = "You have enter a wrong OTP.";
        public static readonly string SomethingWentWrong = "Something went wrong please try again later";
        public static readonly string PleaseChoseDistitManual = "Something went wrong please choose manually.";
        public static readonly string NoSocialHandle = "Not a social service provider.";
        public static readonly string DataNotFound = "@Type not found";
        public static readonly string NotActive = "@Type is not active";
        public static readonly string NotValid = "@Type is not valid";
        public static readonly string NoQuantity = "@Type quantity is not left";
        public static readonly string PriceDiffrence = "System price and page price are not same please refresh the page and proceed again.";
        public static readonly string ExpirePromocode = "@Type is expire!";
        public static readonly string PleaseEnterMessage = "Please enter @Type!";
        public static readonly string PleaseSelectMessage = "Please select @Type!";
        public static readonly string ChangeMessage = "@Type change successfully!";
        public static readonly string PasswordNotMatch = "@Type password are not match!";
        public static readonly string AddCluster = "Please add cluster first then create report!";
        public static readonly string LoginError = "Please Login then create @Type!";
    }
}
