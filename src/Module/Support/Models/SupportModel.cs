/*
 * Shapes a support message. SupportModel holds the sender, the text, and the app and platform
 * names, and SupportRequest pairs it with a request identity for sending.
 */
namespace App.Module.Support.Models
{
    public class SupportModel
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Message { get; set; }
        public string AppName { get; set; }
        public string Platform { get; set; }
    }

    public class SupportRequest
    {
        public Base.Models.RequestIdentity Identity { get; set; }
        public SupportModel Model { get; set; }
    }
}
