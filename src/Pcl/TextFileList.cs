/*
 * Forwards each IconManager member to keywordsID and returns its result unchanged. The twelve int
 * properties and the CloseSymbol, CloseProcess, UpdateTemplate and UnregisterComponent members are
 * explicit interface implementations that call keywordsID directly, so a subclass cannot alter
 * them. The other twelve methods work in two steps: the explicit implementation calls an internal
 * virtual method of the same name, whose base body calls keywordsID, so an override changes what a
 * caller through IconManager gets. The two readonly fields, set once in the constructor, are the
 * only state.
 */
namespace Mivoza.Pdf.Pcl
{
    /// <summary>
    /// Base of the IconManager wrappers: holds the wrapped IconManager (keywordsID) and the code
    /// map (previousManager), and forwards every member to keywordsID unchanged. A subclass
    /// overrides the calls whose arguments it maps.
    /// </summary>
    internal abstract class TextFileList : IconManager
    {
        /// <summary>
        /// The IconManager that every call is forwarded to.
        /// </summary>
        protected internal readonly IconManager keywordsID;

        /// <summary>
        /// The code map that subclasses apply to the arguments they forward.
        /// </summary>
        protected internal readonly DockingPaneOptions previousManager;

        /// <summary>
        /// Both references are stored as given. Every forwarded member dereferences keywordsID, so
        /// with a null optionsSet each call through the wrapper throws a NullReferenceException.
        /// </summary>
        protected internal TextFileList(IconManager optionsSet, DockingPaneOptions managerInstance)
        {
            this.keywordsID = optionsSet;
            this.previousManager = managerInstance;
        }

        /// <summary>
        /// Each property reads keywordsID on every access instead of caching the value, so it
        /// follows any change in the wrapped object. Being explicit and non-virtual, it can be
        /// reached only through an IconManager reference.
        /// </summary>
        int IconManager.HideDeployment
        {
            get
            {
                return keywordsID.HideDeployment;
            }
        }

        int IconManager.FreeOptions
        {
            get
            {
                return keywordsID.FreeOptions;
            }
        }

        int IconManager.AddPackage
        {
            get
            {
                return keywordsID.AddPackage;
            }
        }

        int IconManager.AddCondition
        {
            get
            {
                return keywordsID.AddCondition;
            }
        }

        int IconManager.ProcessIcon
        {
            get
            {
                return keywordsID.ProcessIcon;
            }
        }

        int IconManager.DisconnectEmulator
        {
            get
            {
                return keywordsID.DisconnectEmulator;
            }
        }

        int IconManager.AttachQueue
        {
            get
            {
                return keywordsID.AttachQueue;
            }
        }

        int IconManager.ClearDatabase
        {
            get
            {
                return keywordsID.ClearDatabase;
            }
        }

        int IconManager.ExtractView
        {
            get
            {
                return keywordsID.ExtractView;
            }
        }

        int IconManager.SelectControl
        {
            get
            {
                return keywordsID.SelectControl;
            }
        }

        int IconManager.EditActivity
        {
            get
            {
                return keywordsID.EditActivity;
            }
        }

        int IconManager.ReduceDevice
        {
            get
            {
                return keywordsID.ReduceDevice;
            }
        }

        /// <summary>
        /// The virtual methods are the hook that subclasses override to map arguments or results;
        /// the base versions pass the arguments straight through. Because they are internal
        /// instance methods, code holding a TextFileList can call them directly and still reach the
        /// override, just as a call through IconManager does.
        /// </summary>
        internal virtual DatabaseSettings PrintDialog(DatabaseSettings optionsSet, int managerInstance)
        {
            return keywordsID.PrintDialog(optionsSet, managerInstance);
        }

        internal virtual DatabaseSettings PublishSolution(DatabaseSettings optionsSet, int managerInstance)
        {
            return keywordsID.PublishSolution(optionsSet, managerInstance);
        }

        /// <summary>
        /// The eight single-int methods from FormatNetwork to SplitSolution follow the same
        /// pattern, each returning whatever keywordsID returns for the same input.
        /// </summary>
        internal virtual int FormatNetwork(int optionsSet)
        {
            return keywordsID.FormatNetwork(optionsSet);
        }

        internal virtual int CloneLine(int optionsSet)
        {
            return keywordsID.CloneLine(optionsSet);
        }

        internal virtual int OrderOptions(int optionsSet)
        {
            return keywordsID.OrderOptions(optionsSet);
        }

        internal virtual int OpenDevice(int optionsSet)
        {
            return keywordsID.OpenDevice(optionsSet);
        }

        internal virtual int FindBuilder(int optionsSet)
        {
            return keywordsID.FindBuilder(optionsSet);
        }

        internal virtual int ListServer(int optionsSet)
        {
            return keywordsID.ListServer(optionsSet);
        }

        internal virtual int PublishDatabase(int optionsSet)
        {
            return keywordsID.PublishDatabase(optionsSet);
        }

        internal virtual int SplitSolution(int optionsSet)
        {
            return keywordsID.SplitSolution(optionsSet);
        }

        /// <summary>
        /// BatchBuildEditor and QuotePlugin hand both ints to keywordsID in the order they were
        /// received.
        /// </summary>
        internal virtual int BatchBuildEditor(int optionsSet, int managerInstance)
        {
            return keywordsID.BatchBuildEditor(optionsSet, managerInstance);
        }

        internal virtual int QuotePlugin(int optionsSet, int managerInstance)
        {
            return keywordsID.QuotePlugin(optionsSet, managerInstance);
        }

        /// <summary>
        /// Inside the class, the simple name binds to the internal virtual method and not back to
        /// this explicit implementation, so there is no recursion and any override is dispatched.
        /// </summary>
        DatabaseSettings IconManager.PrintDialog(DatabaseSettings optionsSet, int managerInstance)
        {
            return PrintDialog(optionsSet, managerInstance);
        }

        DatabaseSettings IconManager.PublishSolution(DatabaseSettings optionsSet, int managerInstance)
        {
            return PublishSolution(optionsSet, managerInstance);
        }

        int IconManager.FormatNetwork(int optionsSet)
        {
            return FormatNetwork(optionsSet);
        }

        int IconManager.CloneLine(int optionsSet)
        {
            return CloneLine(optionsSet);
        }

        int IconManager.OrderOptions(int optionsSet)
        {
            return OrderOptions(optionsSet);
        }

        int IconManager.OpenDevice(int optionsSet)
        {
            return OpenDevice(optionsSet);
        }

        int IconManager.FindBuilder(int optionsSet)
        {
            return FindBuilder(optionsSet);
        }

        int IconManager.ListServer(int optionsSet)
        {
            return ListServer(optionsSet);
        }

        int IconManager.PublishDatabase(int optionsSet)
        {
            return PublishDatabase(optionsSet);
        }

        int IconManager.SplitSolution(int optionsSet)
        {
            return SplitSolution(optionsSet);
        }

        int IconManager.BatchBuildEditor(int optionsSet, int managerInstance)
        {
            return BatchBuildEditor(optionsSet, managerInstance);
        }

        int IconManager.QuotePlugin(int optionsSet, int managerInstance)
        {
            return QuotePlugin(optionsSet, managerInstance);
        }

        /// <summary>
        /// CloseSymbol and CloseProcess have no virtual counterpart, so a subclass can neither map
        /// their arguments nor intercept the call; it reaches keywordsID as made.
        /// </summary>
        void IconManager.CloseSymbol(int optionsSet, int managerInstance)
        {
            keywordsID.CloseSymbol(optionsSet, managerInstance);
        }

        void IconManager.CloseProcess()
        {
            keywordsID.CloseProcess();
        }

        /// <summary>
        /// UpdateTemplate and both UnregisterComponent overloads also bypass any virtual hook and
        /// return the wrapped object's result as is.
        /// </summary>
        DatabaseOptions IconManager.UpdateTemplate(DatabaseOptions optionsSet)
        {
            return keywordsID.UpdateTemplate(optionsSet);
        }

        DatabaseOptions IconManager.UnregisterComponent(DatabaseOptions optionsSet)
        {
            return keywordsID.UnregisterComponent(optionsSet);
        }

        int IconManager.UnregisterComponent()
        {
            return keywordsID.UnregisterComponent();
        }
    }
}
