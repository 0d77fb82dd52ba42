/*
 * Survey page structure: each page has a type, a position given by Order, and sections holding
 * questions. The lists start empty rather than null, so a new page enumerates as having nothing.
 */
using System.Collections.Generic;
using TalvoNex.Core.Models.Form.Question;

namespace TalvoNex.Core.Models.Form.Page
{
    public enum PageType
    {
        Emoji,
        SingleAnswer,
        MultipleAnswer,
        Form,
        EndPage
    }

    public class PageModel
    {
        public string Title { get; set; }
        public int Order { get; set; }
        public PageType Type { get; set; }
        public List<SectionModel> Sections { get; set; } = new List<SectionModel>();
    }

    public class SectionModel
    {
        public string Title { get; set; }
        public List<QuestionModel> Questions { get; set; } = new List<QuestionModel>();
    }
}
