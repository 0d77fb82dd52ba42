using System;
using TalvoNex.Core.Models.Form.Page;

namespace App.Forms.Form
{
    /// <summary>
    /// A survey page's view model as FormNavigatorVM sees it: the page it shows and the event that
    /// moves on to the next page.
    /// </summary>
    public interface IPageVM
    {
        PageModel PageModel { get; }

        event EventHandler Completed;
    }
}
