// Stand-in for the AjaxControlToolkit assembly, which the package registry here does not serve.
// It holds only the two extenders the admin pages use. Both are plain controls that render nothing:
// the validators a ValidatorCalloutExtender extends show their own messages, and a date box under a
// CalendarExtender is typed into as text in the Format it names.
using System;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ValidatorCalloutExtender : Control
    {
        public string TargetControlID { get; set; }
    }

    public class CalendarExtender : Control
    {
        public string TargetControlID { get; set; }
        public string Format { get; set; }
        public DateTime? StartDate { get; set; }
    }
}
