/*
 * A form's id and name, as the form list returns them.
 */
namespace TalvoNex.Core.Models.FormMetadata
{
    public class FormMetadataModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }
}
