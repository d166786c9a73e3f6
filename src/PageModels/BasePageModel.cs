using System;
using FreshMvvm;

namespace RandomPick.PageModels
{
    /// <summary>
    /// Base of every page model; BasePage binds ShowXmas so the header shows the snow in December.
    /// </summary>
    public class BasePageModel : FreshBasePageModel
    {
        public bool ShowXmas => DateTime.Now.Month == 12;
    }
}
