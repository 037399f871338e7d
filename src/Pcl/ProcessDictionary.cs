/*
 * Wraps an IconManager and forwards each call to the inherited keywordsID member. Before
 * forwarding, it passes one int argument through previousManager.SplitCommand. The
 * DatabaseSettings argument is forwarded untouched, and in the two-int methods only the second int
 * is mapped. JoinCondition builds the wrapper from the two base constructor arguments.
 */
namespace Mivoza.Pdf.Pcl
{
  internal class ProcessDictionary : TextFileList
  {
    protected internal ProcessDictionary(IconManager optionsSet, DockingPaneOptions managerInstance)
      : base(optionsSet, managerInstance)
    {
    }

    /// <summary>
    /// Returns the wrapper as an IconManager, the type it accepts, so it can stand wherever the
    /// wrapped instance stood.
    /// </summary>
    internal static IconManager JoinCondition(IconManager optionsSet, DockingPaneOptions managerInstance)
    {
      return new ProcessDictionary(optionsSet, managerInstance);
    }

    internal override DatabaseSettings PrintDialog(DatabaseSettings optionsSet, int managerInstance)
    {
      // The int goes through SplitCommand before keywordsID sees it, while the DatabaseSettings
      // value passes through as is.
      return keywordsID.PrintDialog(optionsSet, previousManager.SplitCommand(managerInstance));
    }

    internal override DatabaseSettings PublishSolution(DatabaseSettings optionsSet, int managerInstance)
    {
      return keywordsID.PublishSolution(optionsSet, previousManager.SplitCommand(managerInstance));
    }

    /// <summary>
    /// Each single-int override from here down maps its argument with SplitCommand and returns
    /// keywordsID's result as is; the returned int is not mapped back.
    /// </summary>
    internal override int FormatNetwork(int optionsSet)
    {
      return keywordsID.FormatNetwork(previousManager.SplitCommand(optionsSet));
    }

    internal override int CloneLine(int optionsSet)
    {
      return keywordsID.CloneLine(previousManager.SplitCommand(optionsSet));
    }

    internal override int OrderOptions(int optionsSet)
    {
      return keywordsID.OrderOptions(previousManager.SplitCommand(optionsSet));
    }

    internal override int OpenDevice(int optionsSet)
    {
      return keywordsID.OpenDevice(previousManager.SplitCommand(optionsSet));
    }

    internal override int FindBuilder(int optionsSet)
    {
      return keywordsID.FindBuilder(previousManager.SplitCommand(optionsSet));
    }

    internal override int ListServer(int optionsSet)
    {
      return keywordsID.ListServer(previousManager.SplitCommand(optionsSet));
    }

    internal override int PublishDatabase(int optionsSet)
    {
      return keywordsID.PublishDatabase(previousManager.SplitCommand(optionsSet));
    }

    internal override int SplitSolution(int optionsSet)
    {
      return keywordsID.SplitSolution(previousManager.SplitCommand(optionsSet));
    }

    /// <summary>
    /// The first int is passed through unmapped, and only the second goes through SplitCommand.
    /// </summary>
    internal override int BatchBuildEditor(int optionsSet, int managerInstance)
    {
      return keywordsID.BatchBuildEditor(optionsSet, previousManager.SplitCommand(managerInstance));
    }

    internal override int QuotePlugin(int optionsSet, int managerInstance)
    {
      return keywordsID.QuotePlugin(optionsSet, previousManager.SplitCommand(managerInstance));
    }
  }
}
