/*
 * A result envelope with success and redirect flags plus data and message strings, each string
 * starting empty rather than null.
 */
namespace MiviVik.DataBaseUtility
{
    public class ResponseClass
    {
        public bool IsSuccess { get; set; }
        public bool IsRedirect { get; set; }
        public string Data { get; set; } = string.Empty;
        public string ErrorMessage { get; set; } = string.Empty;
        public string SuccessMessage { get; set; } = string.Empty;
        public string RedirectUrl { get; set; } = string.Empty;
    }
}
