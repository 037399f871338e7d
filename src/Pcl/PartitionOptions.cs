/*
 * Wraps an IconManager and forwards PrintDialog and PublishSolution to the inherited keywordsID
 * member with their arguments unchanged. JoinCondition builds the wrapper from the two base
 * constructor arguments.
 */
namespace Mivoza.Pdf.Pcl
{
  internal class PartitionOptions : TextFileList
  {
    protected internal PartitionOptions(IconManager optionsSet, DockingPaneOptions managerInstance)
      : base(optionsSet, managerInstance)
    {
    }

    /// <summary>
    /// Returns the wrapper typed as IconManager, the same type it takes, so the result can go
    /// wherever the wrapped instance went.
    /// </summary>
    internal static IconManager JoinCondition(IconManager optionsSet, DockingPaneOptions managerInstance)
    {
      return new PartitionOptions(optionsSet, managerInstance);
    }

    internal override DatabaseSettings PrintDialog(DatabaseSettings optionsSet, int managerInstance)
    {
      return keywordsID.PrintDialog(optionsSet, managerInstance);
    }

    internal override DatabaseSettings PublishSolution(DatabaseSettings optionsSet, int managerInstance)
    {
      return keywordsID.PublishSolution(optionsSet, managerInstance);
    }
  }
}
