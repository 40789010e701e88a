/*
 * Menu entry models: a base item holding a title, an image string and a command, and a link
 * subtype that adds no members.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace CustomerMobile.Core.Models.Menu
{
	public class BaseMenuItem : MvxViewModel
	{ 
		public string Title { get; set; }
		public string Image { get; set; }
		public IMvxCommand Action { get; set; }
		public BaseMenuItem() { }
	}

	public class MenuLink : BaseMenuItem
	{
		public MenuLink() : base() { }
	}
}
