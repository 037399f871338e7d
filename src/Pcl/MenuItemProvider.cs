/*
 * Plain holder of five integer fields, with no methods.
 */
namespace Mivoza.Pdf.Pcl
{
	internal class MenuItemProvider
	{
		internal int optionsSet;

		internal int managerInstance;

		internal int timerCount;

		internal int handlerSet;

		internal int namesList;
	}
}
