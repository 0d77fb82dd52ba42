/*
 * Which platform a client runs on; None is the default value.
 */
namespace TalvoNex.Core.Models
{
    public enum PlatformType
    {
        None,
        Backoffice
    }
}
