/*
 * Wraps a PDF COS dictionary for a media rendition and exposes typed properties that read and
 * write its nested entries in place. The parameterless constructor builds a new dictionary tagged
 * with Type and S entries and attaches a fresh Toolbox as the clip. The other constructor wraps an
 * existing dictionary and its C entry. Getters never modify the dictionary, while setters create
 * the intermediate P and BE dictionaries on demand.
 */
using System;
using Mivoza.Pdf.Core;
using Mivoza.Pdf.Core.Cos;

namespace Mivoza.Pdf.Pcl
{
	internal class MethodSerializer
	{
		private PdfCosDictionaryContainer optionsSet;
		private Toolbox managerInstance;

		/// <summary>
		/// Chains to the wrapping constructor first, so managerInstance starts null because the new
		/// dictionary has no C entry yet. The Clip setter then stores the new Toolbox's dictionary
		/// under C.
		/// </summary>
		internal MethodSerializer() : this(new PdfCosDictionaryContainer())
		{
			optionsSet[PdfNames.Type] = PdfNames.Rendition;
			optionsSet[PdfNames.S] = PdfNames.MR;
			Clip = new Toolbox();
			// The getter already reports false when P is absent, so the setter sees no change and
			// creates no P or BE entries here.
			ShowControls = false;
		}

		internal MethodSerializer(PdfCosDictionaryContainer optionsSet)
		{
			this.optionsSet = optionsSet;
			// The as cast yields null for a missing entry or a non-dictionary value, which leaves
			// Clip null.
			PdfCosDictionaryContainer clip = optionsSet[PdfNames.C] as PdfCosDictionaryContainer;
			if (clip != null)
			{
				managerInstance = new Toolbox(clip);
			}
		}

		internal PdfCosDictionaryContainer Dictionary
		{
			get { return optionsSet; }
		}

		internal string Name
		{
			get { return optionsSet.GetStringOrDefault(XmlFileSite.SaveToolbox(183), ""); }
			set
			{
				// A null value is passed through to the N entry rather than being wrapped in a
				// PdfCosString.
				if (value != null)
				{
					optionsSet[PdfNames.N] = new PdfCosString(value);
				}
				else
				{
					optionsSet[PdfNames.N] = null;
				}
			}
		}

		internal Toolbox Clip
		{
			get { return managerInstance; }
			set
			{
				// The cached Toolbox and the C entry are updated together so Clip and Dictionary
				// stay consistent.
				managerInstance = value;

				if (managerInstance != null)
				{
					optionsSet[PdfNames.C] = managerInstance.Dictionary;
				}
				else
				{
					optionsSet[PdfNames.C] = null;
				}
			}
		}

		internal bool ShowControls
		{
			get
			{
				// A missing or non-dictionary level anywhere in the P then BE chain yields false.
				bool result = false;

				PdfCosDictionary params1 = optionsSet[PdfNames.P] as PdfCosDictionary;

				if (params1 != null)
				{
					PdfCosDictionary bypreceiveParams = params1[PdfNames.BE] as PdfCosDictionary;

					if (bypreceiveParams != null)
					{
						result = bypreceiveParams.GetBooleanOrDefault(XmlFileSite.SaveToolbox(14116), false);
					}
				}

				return result;
			}
			set
			{
				// Writing only on a change keeps an unchanged value from creating empty P and BE
				// dictionaries.
				if (value != ShowControls)
				{
					PdfCosDictionary params1 = optionsSet[PdfNames.P] as PdfCosDictionary;

					if (params1 == null)
					{
						params1 = new PdfCosDictionary();
						optionsSet[PdfNames.P] = params1;
					}

					PdfCosDictionary bypreceiveParams = params1[PdfNames.BE] as PdfCosDictionary;

					if (bypreceiveParams == null)
					{
						bypreceiveParams = new PdfCosDictionary();
						params1[PdfNames.BE] = bypreceiveParams;
					}

					bypreceiveParams[PdfNames.C] = new PdfCosBoolean(value);
				}
			}
		}

		internal double Duration
		{
			get
			{
				// The getter returns -1 when nothing applicable is set. It returns 0 when D's
				// string matches the second literal, and otherwise the number from D's T
				// dictionary, defaulting to -1.
				double result = -1;

				PdfCosDictionary params1 = optionsSet[PdfNames.P] as PdfCosDictionary;

				if (params1 != null)
				{
					PdfCosDictionary bypreceiveParams = params1[PdfNames.BE] as PdfCosDictionary;

					if (bypreceiveParams != null)
					{
						PdfCosDictionary HideParams = bypreceiveParams[PdfNames.D] as PdfCosDictionary;

						if (HideParams != null)
						{
							string resolved = HideParams.GetStringOrDefault(XmlFileSite.SaveToolbox(1), "");

							if (resolved == XmlFileSite.SaveToolbox(198))
							{
								PdfCosDictionary Define = HideParams[PdfNames.T] as PdfCosDictionary;

								if (Define != null)
								{
									result = Define.GetNumberOrDefault(XmlFileSite.SaveToolbox(168), -1);
								}
							}
							else if (resolved == XmlFileSite.SaveToolbox(173))
							{
								result = 0;
							}
						}
					}
				}

				return result;
			}
			set
			{
				// -1 is accepted as a sentinel, but any other negative value throws. For example,
				// -0.5 throws.
				if (value < 0 && value != -1)
				{
					throw new ArgumentOutOfRangeException(XmlFileSite.SaveToolbox(284180), XmlFileSite.SaveToolbox(284197));
				}

				// Equal values skip all writes. For example, setting -1 when no D exists leaves
				// the dictionary untouched.
				if (value != Duration)
				{
					PdfCosDictionary params1 = optionsSet[PdfNames.P] as PdfCosDictionary;

					if (params1 == null)
					{
						params1 = new PdfCosDictionary();
						optionsSet[PdfNames.P] = params1;
					}

					PdfCosDictionary bypreceiveParams = params1[PdfNames.BE] as PdfCosDictionary;

					if (bypreceiveParams == null)
					{
						bypreceiveParams = new PdfCosDictionary();
						params1[PdfNames.BE] = bypreceiveParams;
					}

					PdfCosDictionary HideParams = bypreceiveParams[PdfNames.D] as PdfCosDictionary;

					// D is created only for a value other than -1. For -1, an existing D is
					// removed and HideParams is nulled so nothing further is written.
					if (HideParams == null)
					{
						if (value != -1)
						{
							HideParams = new PdfCosDictionary();
							bypreceiveParams[PdfNames.D] = HideParams;
						}
					}
					else
					{
						if (value == -1)
						{
							HideParams = null;
							bypreceiveParams.RemoveKey(XmlFileSite.SaveToolbox(193));
						}
					}

					if (HideParams != null)
					{
						// Zero stores S as F and clears T. Setting 2.5 instead stores S as T and
						// writes 2.5 as V in a T dictionary created on first use.
						if (value == 0)
						{
							HideParams[PdfNames.S] = PdfNames.F;
							HideParams[PdfNames.T] = null;
						}
						else
						{
							HideParams[PdfNames.S] = PdfNames.T;
							PdfCosDictionary Define = HideParams[PdfNames.T] as PdfCosDictionary;

							if (Define == null)
							{
								Define = new PdfCosDictionary();
								Define[PdfNames.S] = PdfNames.S;
								HideParams[PdfNames.T] = Define;
							}

							Define[PdfNames.V] = new PdfCosNumber(value);
						}
					}
				}
			}
		}
	}
}
