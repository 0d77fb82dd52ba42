using System.Collections.Generic;
using TalvoNex.Core.Models.Form.Page;

namespace TalvoNex.Core.Models.Form
{
    /// <summary>
    /// One survey form as the API returns it: its pages, sorted by Order.
    /// </summary>
    public class FormModel
    {
        public string Name { get; set; }
        public List<PageModel> Pages { get; set; } = new List<PageModel>();
    }
}
