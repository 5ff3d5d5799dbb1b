namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>An entry of the menu: a page to open, something to do, or a group of entries.</summary>
    public class MenuItem
    {
        public MenuItemType Type { get; set; }

        public string Title { get; set; }

        /// <summary>The view model of the page the entry opens.</summary>
        public Type ViewModelType { get; set; }

        /// <summary>What the entry does when it opens no page.</summary>
        public Func<Task> MenuFunction { get; set; }

        public bool IsVisible { get; set; } = true;

        public bool IsEnabled { get; set; } = true;

        /// <summary>Why a disabled entry can't be used, told when it is chosen.</summary>
        public string InformationalMessage { get; set; }

        public List<MenuItem> MenuItems { get; set; } = new List<MenuItem>();

        public bool HasSubMenu => MenuItems.Count > 0;

        /// <summary>Whether a group's entries are shown.</summary>
        public bool IsOpen { get; set; }
    }
}
