/*
 * Keeps one process-wide skin, exposes it as static read-only properties, and fills it from a skin
 * file at startup. InitDefaultSkin and Load both build the path of default.csn beside the entry
 * assembly and call LoadSkinFileWithCheckSerial on the same skininfo field. Load first tries the
 * custom skin file named in application settings. It falls back to the default file only when
 * nothing is loaded and UseStaticSkin is set. An impossible or failed custom load turns
 * UseCustomSkin off in the saved settings, so later starts skip it. Windows read the properties
 * after these calls.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;

namespace AlveRio
{
	/// <summary>
	/// Static facade over one shared AlveRioSkinInfo. Every property reads the current skininfo, so
	/// a later Load changes what every window reads from then on.
	/// </summary>
	public class AlveRioSkin
	{
		/// <summary>
		/// The only skin state in the class, created when the type initializes. No shown code
		/// assigns it again, so every load and reset works on this field and every property reads
		/// from it.
		/// </summary>
		private static AlveRioSkinLibrary.AlveRioSkinInfo skininfo = new AlveRioSkinLibrary.AlveRioSkinInfo();
		/// <summary>
		/// Fixed file name, always joined to the entry assembly's directory by InitDefaultSkin and
		/// Load, never to the working directory.
		/// </summary>
		public const string DEFAULT_SKIN_FILENAME = "default.csn";

		/// <summary>
		/// Each property below is a plain pass-through with no caching or fallback. The value is
		/// whatever skininfo returns at the moment of the read, so a window that copies a value
		/// once keeps the old value after a later Load.
		/// </summary>
		public static bool Loaded { get { return skininfo.Loaded; } }
		public static string AlveRioSkinName { get { return skininfo.AlveRioSkinName; } }
		public static string AlveRioSkinVersion { get { return skininfo.AlveRioSkinVersion; } }
		public static string AlveRioSkinCopyright { get { return skininfo.AlveRioSkinCopyright; } }
		/// <summary>
		/// ChageEnable reads skininfo.ChangeEnable; the public name and the source name differ, so
		/// a search for one will not find the other.
		/// </summary>
		public static bool ChageEnable { get { return skininfo.ChangeEnable; } }
		public static Icon AlveRioIcon { get { return skininfo.AlveRioIcon; } }

		public static Image SplashBackgroundImage { get { return skininfo.SplashBackgroundImage; } }
		public static ImageLayout SplashBackgroundImageLayout { get { return skininfo.SplashBackgroundImageLayout; } }
		public static Image SplashIconImage { get { return skininfo.SplashIconImage; } }
		public static bool ShowSplashIconImage { get { return skininfo.ShowSplashIconImage; } }
		public static Color SplashTitleColor { get { return skininfo.SplashTitleColor; } }
		public static Color SplashVersionColor { get { return skininfo.SplashVersionColor; } }
		public static Color SplashBackColor { get { return skininfo.SplashBackColor; } }
		/// <summary>
		/// The enable flag and the key color are separate reads. A form that honors the key needs
		/// both, because the color alone does not say whether the key is in force.
		/// </summary>
		public static bool SplashTransparentKeyEnable { get { return skininfo.SplashTransparentKeyEnable; } }
		public static Color SplashTransparentKey { get { return skininfo.SplashTransparentKey; } }
		/// <summary>
		/// Opacity values pass through unchecked here; any range limit has to come from skininfo or
		/// from the form that applies them.
		/// </summary>
		public static double SplashOpacity { get { return skininfo.SplashOpacity; } }

		/// <summary>
		/// Edit-window values come in three sets: plain, DM and Mension. A read only returns one
		/// property, so choosing the set that fits the current mode is up to the caller.
		/// </summary>
		public static Color EditTitleLabelColor { get { return skininfo.EditTitleLabelColor; } }
		public static Color EditDMTitleLabelColor { get { return skininfo.EditDMTitleLabelColor; } }
		public static Color EditMensionTitleLabelColor { get { return skininfo.EditMensionTitleLabelColor; } }
		public static Color EditUrlDetectLabelColor { get { return skininfo.EditUrlDetectLabelColor; } }
		public static Color EditDMUrlDetectLabelColor { get { return skininfo.EditDMUrlDetectLabelColor; } }
		public static Color EditMensionUrlDetectLabelColor { get { return skininfo.EditMensionUrlDetectLabelColor; } }
		public static Color EditToLabelColor { get { return skininfo.EditToLabelColor; } }
		public static Color EditPictureSizeLabelColor { get { return skininfo.EditPictureSizeLabelColor; } }
		public static Color EditDMPictureSizeLabelColor { get { return skininfo.EditDMPictureSizeLabelColor; } }

		public static Color EditBackColor { get { return skininfo.EditBackColor; } }
		public static Color EditDMBackColor { get { return skininfo.EditDMBackColor; } }
		public static Color EditMensionBackColor { get { return skininfo.EditMensionBackColor; } }
		public static Color EditBoxColor { get { return skininfo.EditBoxColor; } }
		public static Color EditBoxForeColor { get { return skininfo.EditBoxForeColor; } }
		public static Color EditBoxDMColor { get { return skininfo.EditBoxDMColor; } }
		public static Color EditBoxDMForeColor { get { return skininfo.EditBoxDMForeColor; } }
		public static Color EditBoxMensionColor { get { return skininfo.EditBoxMensionColor; } }
		public static Color EditBoxMensionForeColor { get { return skininfo.EditBoxMensionForeColor; } }
		public static Color ToEditBoxForeColor { get { return skininfo.ToEditBoxForeColor; } }
		public static Color ToEditBoxColor { get { return skininfo.ToEditBoxColor; } }
		public static Image EditBackgroundImage { get { return skininfo.EditBackgroundImage; } }
		public static ImageLayout EditBackgroundImageLayout { get { return skininfo.EditBackgroundImageLayout; } }
		public static Image EditDMBackgroundImage { get { return skininfo.EditDMBackgroundImage; } }
		public static ImageLayout EditDMBackgroundImageLayout { get { return skininfo.EditDMBackgroundImageLayout; } }
		public static Image EditMensionBackgroundImage { get { return skininfo.EditMensionBackgroundImage; } }
		public static ImageLayout EditMensionBackgroundImageLayout { get { return skininfo.EditMensionBackgroundImageLayout; } }
		/// <summary>
		/// HakkiriOpacity is a third opacity value beside ActiveOpacity and DeactiveOpacity; all
		/// three are returned unchanged.
		/// </summary>
		public static double HakkiriOpacity { get { return skininfo.HakkiriOpacity; } }
		public static double ActiveOpacity { get { return skininfo.ActiveOpacity; } }
		public static double DeactiveOpacity { get { return skininfo.DeactiveOpacity; } }
		public static bool EditTransparentKeyEnable { get { return skininfo.EditTransparentKeyEnable; } }
		public static Color EditTransparentKey { get { return skininfo.EditTransparentKey; } }
		public static bool EditDMTransparentKeyEnable { get { return skininfo.EditDMTransparentKeyEnable; } }
		public static Color EditDMTransparentKey { get { return skininfo.EditDMTransparentKey; } }
		public static bool EditMensionTransparentKeyEnable { get { return skininfo.EditMensionTransparentKeyEnable; } }
		public static Color EditMensionTransparentKey { get { return skininfo.EditMensionTransparentKey; } }

		public static Image PictureBoxBackgroundImage { get { return skininfo.PictureBoxBackgroundImage; } }
		public static ImageLayout PictureBoxBackgroundImageLayout { get { return skininfo.PictureBoxBackgroundImageLayout; } }

		public static Color AccountAutoCompleteBackColor { get { return skininfo.AccountAutoCompleteBackColor; } }
		public static double AccountAutoCompleteActiveOpacity { get { return skininfo.AccountAutoCompleteActiveOpacity; } }
		public static double AccountAutoCompleteDeactiveOpacity { get { return skininfo.AccountAutoCompleteDeactiveOpacity; } }
		public static Color AccountAutoCompleteSelectColor { get { return skininfo.AccountAutoCompleteSelectColor; } }
		public static Color AccountAutoCompleteMensionSelectColor { get { return skininfo.AccountAutoCompleteMensionSelectColor; } }
		public static Image AccountAutoCompleteBackgroundImage { get { return skininfo.AccountAutoCompleteBackgroundImage; } }
		public static ImageLayout AccountAutoCompleteBackgroundImageLayout { get { return skininfo.AccountAutoCompleteBackgroundImageLayout; } }
		public static Color AccountAutoCompleteForeColor { get { return skininfo.AccountAutoCompleteForeColor; } }

		public static Color HashAutoCompleteBackColor { get { return skininfo.HashAutoCompleteBackColor; } }
		public static double HashAutoCompleteActiveOpacity { get { return skininfo.HashAutoCompleteActiveOpacity; } }
		public static double HashAutoCompleteDeactiveOpacity { get { return skininfo.HashAutoCompleteDeactiveOpacity; } }
		public static Color HashAutoCompleteSelectColor { get { return skininfo.HashAutoCompleteSelectColor; } }
		public static Color HashAutoCompleteMensionSelectColor { get { return skininfo.HashAutoCompleteMensionSelectColor; } }
		public static Image HashAutoCompleteBackgroundImage { get { return skininfo.HashAutoCompleteBackgroundImage; } }
		public static ImageLayout HashAutoCompleteBackgroundImageLayout { get { return skininfo.HashAutoCompleteBackgroundImageLayout; } }
		public static Color HashAutoCompleteForeColor { get { return skininfo.HashAutoCompleteForeColor; } }

		public static Color ProcessingBackColor { get { return skininfo.ProcessingBackColor; } }
		public static Color ProcessingForeColor { get { return skininfo.ProcessingForeColor; } }
		public static Image ProcessingBackgroundImage { get { return skininfo.ProcessingBackgroundImage; } }
		public static ImageLayout ProcessingBackgroundImageLayout { get { return skininfo.ProcessingBackgroundImageLayout; } }
		public static bool ProcessingTransparentKeyEnable { get { return skininfo.ProcessingTransparentKeyEnable; } }
		public static Color ProcessingTransparentKey { get { return skininfo.ProcessingTransparentKey; } }
		public static double ProcessingOpacity { get { return skininfo.ProcessingOpacity; } }

		public static Color ShortCutHelpActiveBackColor { get { return skininfo.ShortCutHelpActiveBackColor; } }
		public static Color ShortCutHelpDeactiveBackColor { get { return skininfo.ShortCutHelpDeactiveBackColor; } }
		public static double ShortCutHelpActiveOpacity { get { return skininfo.ShortCutHelpActiveOpacity; } }
		public static double ShortCutHelpDeactiveOpacity { get { return skininfo.ShortCutHelpDeactiveOpacity; } }
		public static Image ShortCutHelpActiveBackgroundImage { get { return skininfo.ShortCutHelpActiveBackgroundImage; } }
		public static ImageLayout ShortCutHelpActiveBackgroundImageLayout { get { return skininfo.ShortCutHelpActiveBackgroundImageLayout; } }
		public static Image ShortCutHelpDeactiveBackgroundImage { get { return skininfo.ShortCutHelpDeactiveBackgroundImage; } }
		public static ImageLayout ShortCutHelpDeactiveBackgroundImageLayout { get { return skininfo.ShortCutHelpDeactiveBackgroundImageLayout; } }
		public static Color ShortCutHelpSelectColor { get { return skininfo.ShortCutHelpSelectColor; } }
		public static Color ShortCutHelpForeColor { get { return skininfo.ShortCutHelpForeColor; } }
		public static bool ShortCutHelpTransparentKeyEnable { get { return skininfo.ShortCutHelpTransparentKeyEnable; } }
		public static Color ShortCutHelpTransparentKey { get { return skininfo.ShortCutHelpTransparentKey; } }

		public static Color TickerBackColor { get { return skininfo.TickerBackColor; } }
		public static Color TickerButtonBackColor { get { return skininfo.TickerButtonBackColor; } }
		public static Color TickerStopButtonBackColor { get { return skininfo.TickerStopButtonBackColor; } }
		public static Image TickerBackgroundImage { get { return skininfo.TickerBackgroundImage; } }
		public static ImageLayout TickerBackgroundImageLayout { get { return skininfo.TickerBackgroundImageLayout; } }
		public static Color TickerForeColor { get { return skininfo.TickerForeColor; } }
		public static Color TickerWaringForeColor { get { return skininfo.TickerWaringForeColor; } }
		public static Color TickerControlBackColor { get { return skininfo.TickerControlBackColor; } }
		public static Image TickerControlBackgroundImage { get { return skininfo.TickerControlBackgroundImage; } }
		public static ImageLayout TickerControlBackgroundImageLayout { get { return skininfo.TickerControlBackgroundImageLayout; } }
		public static Color TickerControlForeColor { get { return skininfo.TickerControlForeColor; } }
		public static Color TickerControlFollowerForeColor { get { return skininfo.TickerControlFollowerForeColor; } }
		public static Color TickerAreaBackColor { get { return skininfo.TickerAreaBackColor; } }
		public static Color TickerStringColor { get { return skininfo.TickerStringColor; } }

		public static Color UrlInsertBackColor { get { return skininfo.UrlInsertBackColor; } }
		public static Color UrlInsertForeColor { get { return skininfo.UrlInsertForeColor; } }
		public static Image UrlInsertBackgroundImage { get { return skininfo.UrlInsertBackgroundImage; } }
		/// <summary>
		/// Only this form and the emoji input form expose a background image file path next to the
		/// Image; every other group offers only the Image.
		/// </summary>
		public static string UrlInsertBackgroundImageFilepath { get { return skininfo.UrlInsertBackgroundImageFilepath; } }
		public static ImageLayout UrlInsertBackgroundImageLayout { get { return skininfo.UrlInsertBackgroundImageLayout; } }
		public static bool UrlInsertTransparentKeyEnable { get { return skininfo.UrlInsertTransparentKeyEnable; } }
		public static Color UrlInsertTransparentKey { get { return skininfo.UrlInsertTransparentKey; } }
		public static double UrlInsertOpacity { get { return skininfo.UrlInsertOpacity; } }

		public static Color EmojiInputFormBackColor { get { return skininfo.EmojiInputFormBackColor; } }
		public static Color EmojiInputFormForeColor { get { return skininfo.EmojiInputFormForeColor; } }
		public static Color EmojiInputButtonBackColor { get { return skininfo.EmojiInputButtonBackColor; } }
		public static Color EmojiInputButtonForeColor { get { return skininfo.EmojiInputButtonForeColor; } }
		public static Image EmojiInputFormBackgroundImage { get { return skininfo.EmojiInputFormBackgroundImage; } }
		public static string EmojiInputFormBackgroundImageFilepath { get { return skininfo.EmojiInputFormBackgroundImageFilepath; } }
		public static ImageLayout EmojiInputFormBackgroundImageLayout { get { return skininfo.EmojiInputFormBackgroundImageLayout; } }
		public static bool EmojiInputFormTransparentKeyEnable { get { return skininfo.EmojiInputFormTransparentKeyEnable; } }
		public static Color EmojiInputFormTransparentKey { get { return skininfo.EmojiInputFormTransparentKey; } }
		public static double EmojiInputFormOpacity { get { return skininfo.EmojiInputFormOpacity; } }

		/// <summary>
		/// Returns the skininfo field itself, for callers that need the whole skin info type rather
		/// than single properties.
		/// </summary>
		public static AlveRioSkinLibrary.AlveRioSkinInfo GetSkinInfo()
		{
			return skininfo;
		}

		/// <summary>
		/// Loads default.csn from the entry assembly's folder when the file exists, then calls
		/// ClearImages and then SetDefault. The load's return value is ignored. A missing file, or
		/// a location without a backslash, leaves skininfo untouched.
		/// </summary>
		public static void InitDefaultSkin()
		{
			Assembly myself = Assembly.GetEntryAssembly();
			string fullpath = myself.Location;
			// Example: a location of C:\Apps\AlveRio\AlveRio.exe gives index 15. Substring(0, 15),
			// a backslash and the file name then yield C:\Apps\AlveRio\default.csn. An empty
			// location gives -1, and no load is tried.
			int index = fullpath.LastIndexOf('\\');
			string defaultSkinPath;
			
			if (index >= 0)
			{
				defaultSkinPath = fullpath.Substring(0, index) + "\\" + DEFAULT_SKIN_FILENAME;
				if (File.Exists(defaultSkinPath))
				{
					// The flags here are true, true; Load passes false, false for the custom file
					// and true, false for the default file.
					skininfo.LoadSkinFileWithCheckSerial(defaultSkinPath, true, true);
					skininfo.ClearImages();
					skininfo.SetDefault();
				}
			}
		}
		/// <summary>
		/// Applies the user's skin choice: the custom file when it is enabled and loads, otherwise
		/// default.csn when UseStaticSkin is set and nothing is loaded yet. Nothing is returned, so
		/// callers check Loaded afterwards.
		/// </summary>
		public static void Load()
		{
			bool ret;

			if (AlveRio.Properties.Settings.Default.UseCustomSkin == true)
			{
				// An empty path, a missing file and a failed load all end with UseCustomSkin false
				// and the settings saved. The custom skin is then not tried again on later starts
				// until the setting is turned back on.
				if (AlveRio.Properties.Settings.Default.CustomSkinFilepath.Length > 0)
				{
					if (File.Exists(AlveRio.Properties.Settings.Default.CustomSkinFilepath) == true)
					{
						ret = skininfo.LoadSkinFileWithCheckSerial(AlveRio.Properties.Settings.Default.CustomSkinFilepath, false, false);
						if (ret == false)
						{
							// After a failed load, skininfo is reset with SetDefault and then
							// ClearImages, the reverse of the order in InitDefaultSkin. This
							// happens before the fallback check below reads Loaded.
							skininfo.SetDefault();
							skininfo.ClearImages();

							AlveRio.Properties.Settings.Default.UseCustomSkin = false;
							AlveRio.Properties.Settings.Default.Save();
						}
					}
					else
					{
						AlveRio.Properties.Settings.Default.UseCustomSkin = false;
						AlveRio.Properties.Settings.Default.Save();
					}
				}
				else
				{
					AlveRio.Properties.Settings.Default.UseCustomSkin = false;
					AlveRio.Properties.Settings.Default.Save();
				}
			}
			
			// This step is reached after the custom attempt as well, so a failed custom skin can
			// still fall back to default.csn here. That needs Loaded to read false after the reset
			// and UseStaticSkin to be on.
			if (!skininfo.Loaded && AlveRio.Properties.Settings.Default.UseStaticSkin == true)
			{
				Assembly myself = Assembly.GetEntryAssembly();
				string fullpath = myself.Location;
				// This is the same path derivation as in InitDefaultSkin; moving default.csn means
				// changing both places.
				int index = fullpath.LastIndexOf('\\');
				string defaultSkinPath;
				
				if (index >= 0)
				{
					defaultSkinPath = fullpath.Substring(0, index) + "\\" + DEFAULT_SKIN_FILENAME;
					if (File.Exists(defaultSkinPath) == true)
					{
						ret = skininfo.LoadSkinFileWithCheckSerial(defaultSkinPath, true, false);
						// A failed default load gets the same reset as a failed custom load, but
						// the settings stay unchanged, so the default file is tried again on the
						// next call.
						if (ret == false)
						{
							skininfo.SetDefault();
							skininfo.ClearImages();
						}
					}
				}
			}

		}
	}
}
