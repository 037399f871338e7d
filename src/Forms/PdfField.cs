/*
 * Wraps one AcroForm field's COS dictionary: its name, /V value, the /Ff flag bits, the JavaScript
 * actions under /AA and the widgets that show it. Assigning FieldDictionary computes the dotted
 * full name by walking /Parent links and caches the actions, so it must be set before Name or the
 * action properties are read. Renaming goes through the owning form: the field is taken out of the
 * form and page lists, the AcroForm is updated, /T is written, RootDictionary is rebuilt, and the
 * field is added back. FDF, XFDF and XML imports all go through the Value and flag setters, so
 * subclass overrides of the value methods apply to them too. CreateWidget picks the widget class
 * from Type, so Type must be set before CreateWidgets runs.
 */
namespace Mivoza.Pdf.Forms
{
   using System;
   using System.Collections.Generic;
   using Actions;
   using Core;
   using Core.Cos;
   using Mivoza.Pdf.Pcl;
   using Mivoza.Pdf.Graphics.Colors;

   public class PdfField
   {
      /// <summary>
      /// The field's own dictionary, returned by FieldDictionary; /T, /TU, /TM, /V, /Ff and /AA are
      /// read from and written to it.
      /// </summary>
      private PdfCosDictionary createContext;
      /// <summary>
      /// Returned by RootDictionary; the Name setter replaces it with the result of
      /// MenuProvider.BuildParentChain.
      /// </summary>
      private PdfCosDictionary cosDictionary;
      protected bool updateInProgress;
      private PdfForm form;
      private PdfFieldWidgetCollection widgets;
      private PdfFieldType fieldType;
      protected string name;
      protected object value;
      /// <summary>
      /// Cached action wrappers: LoadAdditionalActions fills them from /AA, and each setter writes
      /// its action back to /AA.
      /// </summary>
      private PdfJavaScriptAction keyPressAction;
      private PdfJavaScriptAction formatAction;
      private PdfJavaScriptAction validateAction;
      private PdfJavaScriptAction calculateAction;

      internal PdfField(string name)
      {
         this.name = name;
         this.widgets = new PdfFieldWidgetCollection(this);
         this.fieldType = PdfFieldType.Unknown;
         // A fresh dictionary, so the flag, name and value accessors have something to read before
         // FieldDictionary is assigned.
         this.createContext = new PdfCosDictionaryContainer();
      }

      internal PdfCosDictionary FieldDictionary
      {
         get { return this.createContext; }
         set
         {
            this.createContext = value;

            // resolve full name of the field
            string n = "";
            PdfCosDictionary parent = this.createContext;
            bool first = true;
            // Holds the dictionaries reached so far; a /Parent link that points back to one of
            // them ends the walk, so a cycle cannot loop forever.
            List<PdfCosDictionary> visited = new List<PdfCosDictionary>();
            visited.Add(parent);

            while (true)
            {
               string id = parent.GetStringOrDefault("/T", "");   // get name of parent
               // The field's own /T is used even when empty, but an ancestor with no /T ends the
               // name. Example: kid /T "zip", parent /T "addr", grandparent without /T gives
               // "addr.zip".
               if (id == "" && !first)
               {
                  break;
               }

               if (n != "")
               {
                  // Ancestor names go in front, so the topmost named ancestor comes first.
                  n = id + "." + n;       // append partial name
               }
               else
               {
                  n = id;
               }

               PdfCosDictionary next = parent[PdfNames.Parent] as PdfCosDictionary;
               first = false;
               if (next == null || ContainsReference(visited, next))
               {
                  break;
               }

               parent = next;
               visited.Add(parent);
            }

            this.name = n;
            // Actions are reloaded from the new dictionary's /AA.
            this.LoadAdditionalActions();
         }
      }

      internal PdfCosDictionary RootDictionary
      {
         get { return this.cosDictionary; }
         set { this.cosDictionary = value; }
      }

      internal List<PdfCosDictionary> DictionaryPath
      {
         get
         {
            // Built from the field upward: each ancestor goes in at the front, so the list runs
            // from the highest kept ancestor down to the field itself, which is always last.
            List<PdfCosDictionary> fullName = new List<PdfCosDictionary>();
            fullName.Add(this.createContext);
            PdfCosDictionary parent = this.createContext;
            List<PdfCosDictionary> visited = new List<PdfCosDictionary>();
            visited.Add(parent);
            while (true)
            {
               PdfCosDictionary next = parent[PdfNames.Parent] as PdfCosDictionary;
               if (next == null || ContainsReference(visited, next))
               {
                  break;
               }

               parent = next;
               visited.Add(parent);

               // An ancestor carrying /Fields ends the walk and is not added. Example: widget →
               // field → dictionary with /Fields gives [field, widget].
               PdfCosArray fields = parent[PdfNames.Fields] as PdfCosArray;
               if (fields != null)
               {
                  break;
               }

               fullName.Insert(0, parent);
            }

            return fullName;
         }
      }

      /// <summary>
      /// The /Ff flag word, 0 when absent; the setter always writes a number, even 0.
      /// </summary>
      internal int SplitCommand
      {
         get { return this.createContext.GetIntegerOrDefault("/Ff", 0); }
         set { this.createContext[PdfNames.Ff] = new PdfCosNumber(value); }
      }

      internal bool UnregisterDisk
      {
         get { return this.updateInProgress; }
         set { this.updateInProgress = value; }
      }

      public PdfForm Form
      {
         get { return this.form; }
         internal set { this.form = value; }
      }

      public PdfFieldWidgetCollection Widgets
      {
         get { return this.widgets; }
      }

      public PdfFieldType Type
      {
         get { return this.fieldType; }
         internal set { this.fieldType = value; }
      }

      public string Name
      {
         get { return this.name; }
         set
         {
            // check new name's sanity!
            ListPath(value);

            // remove if exists & re-insert (that causes re-sorting)
            if (this.Form != null)
            {
               // When the form already resolves the new name, the field is removed from the form
               // list and from every page's list before it is re-added below.
               if (this.Form.Fields[value] != null)
               {
                  this.Form.Fields.RemoveFromList(this);

                  // remove from pages too
                  for (int i = 0; i < this.Form.Document.Pages.Count; i++)
                  {
                     this.Form.Document.Pages[i].Fields.RemoveFromList(this);
                  }
               }

               // Runs while /T still holds the old name.
               this.Form.UpdateAcroForm(this);
            }

            this.FieldDictionary[PdfNames.T] = new PdfCosString(value);

            // RootDictionary is recomputed after /T holds the new name.
            this.cosDictionary = MenuProvider.BuildParentChain(this.createContext);

            // re-insert the field
            if (this.Form != null)
            {
               this.Form.AddField(this, value);
            }

            // The given string is cached as is; unlike the FieldDictionary setter, no ancestor
            // names are added in front.
            this.name = value;
         }
      }

      public object Value
      {
         get { return this.GetFieldValue(); }
         set { this.SetFieldValue(value); }
      }

      public virtual string AlternateName
      {
         get { return this.createContext.GetStringOrDefault("/TU", null); }
         set
         {
            // The dictionary is written only when the value differs; null assigns null to /TU.
            if (value != this.AlternateName)
            {
               if (value != null)
               {
                  this.createContext[PdfNames.TU] = new PdfCosString(value);
               }
               else
               {
                  this.createContext[PdfNames.TU] = null;
               }
            }
         }
      }

      public string MappingName
      {
         get { return this.createContext.GetStringOrDefault("/TM", null); }
         set
         {
            // Same pattern as AlternateName, applied to /TM.
            if (value != this.MappingName)
            {
               if (value != null)
               {
                  this.createContext[PdfNames.TM] = new PdfCosString(value);
               }
               else
               {
                  this.createContext[PdfNames.TM] = null;
               }
            }
         }
      }

      public bool ReadOnly
      {
         get
         {
            int flags = this.SplitCommand;
            // Bit value 1 of /Ff. Example: /Ff 5 gives ReadOnly true, Required false, Export
            // false.
            return (flags & 1) == 1;
         }

         set
         {
            // The setter reads the flag word, changes one bit and writes the word back, so other
            // bits are kept. Example: flags 6 with ReadOnly = true becomes 7.
            int flags = this.SplitCommand;
            if (value)
            {
               flags |= 1;
            }
            else
            {
               flags &= ~1;
            }

            this.SplitCommand = flags;
         }
      }

      public bool Required
      {
         get
         {
            int flags = this.SplitCommand;
            // Bit value 2 of /Ff.
            return (flags & 2) == 2;
         }

         set
         {
            int flags = this.SplitCommand;
            if (value)
            {
               flags |= 2;
            }
            else
            {
               flags &= ~2;
            }

            this.SplitCommand = flags;
         }
      }

      public bool Export
      {
         get
         {
            int flags = this.SplitCommand;
            // Inverted: Export is true while bit value 4 is clear.
            return (flags & 4) != 4;
         }

         set
         {
            int flags = this.SplitCommand;
            if (value)
            {
               flags &= ~4;
            }
            else
            {
               flags |= 4;
            }

            this.SplitCommand = flags;
         }
      }

      public PdfJavaScriptAction KeyPressAction
      {
         get { return this.keyPressAction; }
         set
         {
            this.keyPressAction = value;
            // A null action removes the /K entry from /AA and may remove /AA itself; see
            // SetAdditionalAction.
            this.SetAdditionalAction("/K", this.keyPressAction);
         }
      }

      public PdfJavaScriptAction FormatAction
      {
         get { return this.formatAction; }
         set
         {
            this.formatAction = value;
            this.SetAdditionalAction("/F", this.formatAction);
         }
      }

      public PdfJavaScriptAction ValidateAction
      {
         get { return this.validateAction; }
         set
         {
            this.validateAction = value;
            this.SetAdditionalAction("/V", this.validateAction);
         }
      }

      public PdfJavaScriptAction CalculateAction
      {
         get { return this.calculateAction; }
         set
         {
            this.calculateAction = value;
            this.SetAdditionalAction("/C", this.calculateAction);
         }
      }

      protected virtual object GetFieldValue()
      {
         // Returns /V as a string, or "" when absent; subclasses override this to give typed
         // values.
         return this.createContext.GetStringOrDefault("/V", "");
      }

      protected virtual void SetFieldValue(object value)
      {
         // object != compares references, so only the very same object skips the write; an equal
         // string from another instance still rewrites /V.
         if (value != this.Value)
         {
            // Null is stored as an empty string.
            string connectionDesigner = value != null ? value.ToString() : "";
            this.createContext[PdfNames.V] = new PdfCosString(connectionDesigner);
         }
      }

      /// <summary>
      /// Does nothing here; subclasses override it.
      /// </summary>
      protected internal virtual void CreateAppearance()
      {
      }

      /// <summary>
      /// Only acts when the field dictionary is also the widget (Subtype /Widget), and it reads
      /// widgets[0], so CreateWidgets must have run first.
      /// </summary>
      internal void SplitMergedWidget()
      {
         if (this.createContext.GetStringOrDefault(PdfNames.Subtype, "") == "/Widget")
         {
            // check if merged with widget && resolve inheritable attributes
            int index = -1;
            if (this.widgets[0].Page != null && this.widgets[0].Page.Annotations != null)
            {
               // The position is taken before the widget receives its new dictionary.
               index = this.widgets[0].Page.Annotations.IndexOf(this.widgets[0]);
            }

            PdfCosDictionary update = MenuProvider.GetWidgetDictionary(this.createContext);
            if (update != null)
            {
               // new widget instead of field

               // update widget
               this.widgets[0].AddPackage = update;

               // update annots array
               if (index != -1)
               {
                  // Relies on the page's Annotations list and its /Annots array sharing positions,
                  // and replaces the entry at that index.
                  PdfCosArray annots = this.widgets[0].Page.ContentStreamContainer[PdfNames.Annots] as PdfCosArray;
                  annots[index] = update;
               }
            }
         }
      }

      internal void ListPath(string name)
      {
         // An empty name also throws ArgumentNullException, not ArgumentException.
         if (string.IsNullOrEmpty(name))
         {
            throw new ArgumentNullException("name", PdfResources.GetString("FieldNameEmpty"));
         }

         // Each dotted part must be non-blank after trimming. Example: "a..b" or "a." throws; "a.
         // b" passes.
         string[] components = name.Split('.');
         foreach (string s in components)
         {
            if (s.Trim() == "")
            {
               throw new ArgumentException("EREFNF: reference not found: '" + name + "' not a valid field name", "name");
            }
         }
      }

      internal void CreateWidgets()
      {
         // A dictionary with Subtype /Widget is its own single widget; otherwise each /Kids entry
         // becomes one widget, and a field with no /Kids gets none.
         string type = this.createContext.GetStringOrDefault("/Subtype", "");
         if (type == "/Widget")
         {
            // merged field
            PdfFieldWidget w = this.CreateWidget(this.createContext);
            this.widgets.Add(w);
         }
         else
         {
            // separated field
            PdfCosArray kids = this.createContext[PdfNames.Kids] as PdfCosArray;
            if (kids != null)
            {
               for (int i = 0; i < kids.Length; i++)
               {
                  PdfCosDictionary kid = kids[i] as PdfCosDictionary;
                  PdfFieldWidget w = this.CreateWidget(kid);
                  this.widgets.Add(w);
               }
            }
         }
      }

      private PdfFieldWidget CreateWidget(PdfCosDictionary acroDictionary)
      {
         PdfFieldWidget w = null;
         // A field type not listed in the switch leaves w null.
         switch (this.fieldType)
         {
            case PdfFieldType.TextBox:
               w = new PdfTextBoxWidget(acroDictionary);
               break;
            case PdfFieldType.PushButton:
               w = new PdfPushButtonWidget(acroDictionary);
               break;
            case PdfFieldType.CheckBox:
               w = new PdfCheckBoxWidget(acroDictionary);
               break;
            case PdfFieldType.RadioButton:
               w = new PdfRadioButtonWidget(acroDictionary);
               break;
            case PdfFieldType.ComboBox:
               w = new PdfComboBoxWidget(acroDictionary);
               break;
            case PdfFieldType.ListBox:
               w = new PdfListBoxWidget(acroDictionary);
               break;
            case PdfFieldType.Signature:
               w = new PdfSignatureWidget(acroDictionary);
               break;
            case PdfFieldType.Unknown:
               w = new PdfFieldWidget(acroDictionary);
               break;
         }

         return w;
      }

      private void LoadAdditionalActions()
      {
         // Only actions present in /AA are assigned; the keys are C, F, V and K.
         PdfCosDictionary aa = this.FieldDictionary[PdfNames.AA] as PdfCosDictionary;
         if (aa != null)
         {
            PdfCosDictionary action = aa[PdfNames.C] as PdfCosDictionary;
            if (action != null)
            {
               this.calculateAction = new PdfJavaScriptAction(action);
            }

            action = aa[PdfNames.F] as PdfCosDictionary;
            if (action != null)
            {
               this.formatAction = new PdfJavaScriptAction(action);
            }

            action = aa[PdfNames.V] as PdfCosDictionary;
            if (action != null)
            {
               this.validateAction = new PdfJavaScriptAction(action);
            }

            action = aa[PdfNames.K] as PdfCosDictionary;
            if (action != null)
            {
               this.keyPressAction = new PdfJavaScriptAction(action);
            }
         }
      }

      private static bool ContainsReference(List<PdfCosDictionary> items, PdfCosDictionary item)
      {
         foreach (PdfCosDictionary d in items)
         {
            // Compares by identity, so a cycle is found even when two distinct dictionaries hold
            // equal contents.
            if (object.ReferenceEquals(d, item))
            {
               return true;
            }
         }

         return false;
      }

      private void SetAdditionalAction(string type, PdfAction action)
      {
         if (action != null)    // add action
         {
            // Adding an action creates /AA on demand.
            PdfCosDictionary aa = this.FieldDictionary[PdfNames.AA] as PdfCosDictionary;
            if (aa == null)
            {
               aa = new PdfCosDictionary();
               this.FieldDictionary[PdfNames.AA] = aa;
            }

            aa[type] = action.CosDictionary;
         }
         else      // remove action
         {
            PdfCosDictionary aa = this.FieldDictionary[PdfNames.AA] as PdfCosDictionary;
            if (aa != null)
            {
               aa[type] = null;
               // An /AA left with no entries is removed from the field.
               if (aa.Count == 0)
               {
                  this.FieldDictionary[PdfNames.AA] = null;
               }
            }
         }
      }

      /// <summary>
      /// Flag values replace the existing ones when present; without them, the SetFf mask sets the
      /// flags it names and the ClrFf mask clears those it names.
      /// </summary>
      internal virtual void ImportFdfField(StubManager value)
      {
         // long.MaxValue marks an /Ff that was absent in the FDF. Example: /Ff 3 gives ReadOnly
         // and Required true, Export true.
         if (value.EditBuilder != long.MaxValue)
         {
            this.ReadOnly = (value.EditBuilder & 1L) == 1L;
            this.Required = (value.EditBuilder & 2L) == 2L;
            // Bit 3 (value 4) is NoExport, so Export takes its inverse.
            this.Export = (value.EditBuilder & 4L) != 4L;
         }
         else if (value.SetFieldFlags != long.MaxValue || value.ClearFieldFlags != long.MaxValue)
         {
            this.ReadOnly = MaskFlag(this.ReadOnly, 1L, value.SetFieldFlags, value.ClearFieldFlags);
            this.Required = MaskFlag(this.Required, 2L, value.SetFieldFlags, value.ClearFieldFlags);
            // Export goes in and comes out inverted, so the masks act on the NoExport state.
            // Example: SetFf 4 makes Export false.
            this.Export = !MaskFlag(!this.Export, 4L, value.SetFieldFlags, value.ClearFieldFlags);
         }
      }

      /// <summary>
      /// Gives a flag after the FDF masks: set when SetFf names its bit, cleared when ClrFf names
      /// it, kept otherwise; long.MaxValue marks an absent mask.
      /// </summary>
      internal static bool MaskFlag(bool flag, long bit, long setFf, long clrFf)
      {
         if (setFf != long.MaxValue && (setFf & bit) == bit)
         {
            flag = true;
         }

         // The clear test runs after the set test, so a bit named in both masks ends false.
         // Example: SetFf 1 and ClrFf 1 give false.
         if (clrFf != long.MaxValue && (clrFf & bit) == bit)
         {
            flag = false;
         }

         return flag;
      }

      internal virtual void ImportXfdfField(XfaFieldValue value)
      {
         // Goes through Value, so a subclass's SetFieldValue handles the conversion.
         this.Value = value.Value;
      }

      internal virtual void ImportXmlValue(string value)
      {
         this.Value = value;
      }
   }
}
