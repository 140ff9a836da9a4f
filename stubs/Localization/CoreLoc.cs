// Stand-in for the maker's translated strings (Mirilix.Plugin.Localization.CoreLoc and, for the
// copy converter's product name, Mirilix.Core.Localization.CoreLoc): English texts only.
using System.Globalization;

namespace Mirilix.Plugin.Localization
{
    public class CoreLoc
    {
        public static class Translated
        {
            public static string StrColumnFiles { get { return "Files"; } }
            public static string StrColumnLastError { get { return "Last Error"; } }
            public static string StrDelete { get { return "Delete"; } }
            public static string StrFilterJobList { get { return "Stapler job lists (*.bsx)|*.bsx"; } }
            public static string StrMoveDown { get { return "Move Down"; } }
            public static string StrMoveUp { get { return "Move Up"; } }
            public static string StrOpen { get { return "Open"; } }
            public static string StrProperties { get { return "Properties"; } }
            public static string StrSave { get { return "Save"; } }
            public static string StrStaple { get { return "Staple"; } }
            public static string ButtonAddFile { get { return "Add &Files..."; } }
            public static string ButtonAddFolder { get { return "Add F&older..."; } }
            public static string ButtonCancel { get { return "Cancel"; } }
            public static string ButtonContinue { get { return "Continue"; } }
            public static string ButtonCreateFile { get { return "Create &File"; } }
            public static string ButtonLineMergeAdvanced { get { return "Advanced..."; } }
            public static string ButtonProjectsFolderBrowse { get { return "Browse..."; } }
            public static string ButtonSetPtrConfigLoc { get { return "Browse..."; } }
            public static string ButtonStop { get { return "Stop"; } }
            public static string ByTypeToolStripMenuItem { get { return "By Type"; } }
            public static string CheckBoxAutoSort { get { return "Auto sort added files by file name"; } }
            public static string CheckBoxBinding { get { return "Bind output"; } }
            public static string CheckBoxConverterExcel { get { return "Microsoft Excel"; } }
            public static string CheckBoxConverterPowerPoint { get { return "Microsoft PowerPoint"; } }
            public static string CheckBoxConverterWord { get { return "Microsoft Word"; } }
            public static string CheckBoxDeleteTargetPS { get { return "Delete temporary print files"; } }
            public static string CheckBoxOpenInViewer { get { return "Open output file after conversion"; } }
            public static string CheckBoxOverrideOutput { get { return "Overwrite existing output file"; } }
            public static string CheckBoxPromptFileName { get { return "Prompt for output file name"; } }
            public static string CheckBoxSourceIncludeDir { get { return "Include subfolders"; } }
            public static string CheckBoxUseSourceFolderTree { get { return "Use source folder tree"; } }
            public static string ColumnHeaderDate { get { return "Date"; } }
            public static string DirectoryToolStripMenuItem { get { return "By Directory"; } }
            public static string EULAShortStapler { get { return "Use of this program is subject to its licence agreement."; } }
            public static string ErrStrStaplerSignIntoRevu { get { return "Please sign in to use Stapler."; } }
            public static string FolderBrowserDialogAddFolderDescription { get { return "Select a folder to add"; } }
            public static string FolderBrowserDialogCustomFolderDescription { get { return "Select the output folder"; } }
            public static string GroupBox1 { get { return "Output"; } }
            public static string GroupBoxActiveConverters { get { return "Active converters"; } }
            public static string GroupBoxOutputFolder { get { return "Default output folder"; } }
            public static string GroupBoxPDFFile { get { return "Step 2: Output file"; } }
            public static string GroupBoxSource { get { return "Step 1: Source files"; } }
            public static string GroupBoxStep3 { get { return "Step 3: Output folder"; } }
            public static string LabelBlendMode_SubConfigurationForm { get { return "Blend mode:"; } }
            public static string LabelOpacity { get { return "Opacity:"; } }
            public static string LabelProgress { get { return "Stapling files..."; } }
            public static string LabelStep { get { return "Preparing"; } }
            public static string LblContinue { get { return "Continue without these files?"; } }
            public static string LblIssues { get { return "The following files cannot be stapled:"; } }
            public static string MenuItemSortByDate2 { get { return "By Date"; } }
            public static string NameToolStripMenuItem { get { return "By File Name"; } }
            public static string OptionsToolStripMenuItem1 { get { return "O&ptions..."; } }
            public static string PleaseUpgradeStapler { get { return "Your licence does not include Stapler. Please upgrade to use it."; } }
            public static string RadioButtonCustomFolder { get { return "Custom folder:"; } }
            public static string RadioButtonLastSavedFolder { get { return "Last saved folder"; } }
            public static string RadioButtonManyOutputFiles { get { return "One output file per source file"; } }
            public static string RadioButtonOnePDF { get { return "One output file:"; } }
            public static string RadioButtonProjectsFolder { get { return "Projects folder:"; } }
            public static string RadioButtonSourceFileFolder { get { return "Source file folder"; } }
            public static string RadioButtonSourceFolder { get { return "Source folder"; } }
            public static string SaveAsDialogGroupBoxLineMerge { get { return "Line merge"; } }
            public static string SaveAsDialogGroupBoxPageRotation { get { return "Page rotation"; } }
            public static string SaveAsDialogLabelPageRotationClockwise { get { return "degrees clockwise"; } }
            public static string Str180 { get { return "180"; } }
            public static string Str270 { get { return "270"; } }
            public static string Str90 { get { return "90"; } }
            public static string StrAuto { get { return "Automatic"; } }
            public static string StrBlendModeColor { get { return "Color"; } }
            public static string StrBlendModeColorBurn { get { return "Color Burn"; } }
            public static string StrBlendModeColorDodge { get { return "Color Dodge"; } }
            public static string StrBlendModeDarken { get { return "Darken"; } }
            public static string StrBlendModeDifference { get { return "Difference"; } }
            public static string StrBlendModeExclusion { get { return "Exclusion"; } }
            public static string StrBlendModeHardLight { get { return "Hard Light"; } }
            public static string StrBlendModeHue { get { return "Hue"; } }
            public static string StrBlendModeLighten { get { return "Lighten"; } }
            public static string StrBlendModeLuminosity { get { return "Luminosity"; } }
            public static string StrBlendModeMultiply { get { return "Multiply"; } }
            public static string StrBlendModeNormal { get { return "Normal"; } }
            public static string StrBlendModeOverlay { get { return "Overlay"; } }
            public static string StrBlendModeSaturation { get { return "Saturation"; } }
            public static string StrBlendModeScreen { get { return "Screen"; } }
            public static string StrBlendModeSoftLight { get { return "Soft Light"; } }
            public static string StrCancelAmp { get { return "&Cancel"; } }
            public static string StrCleanConverterAutoCAD { get { return "AutoCAD"; } }
            public static string StrCleanConverterCopy { get { return "Copy"; } }
            public static string StrCleanConverterDWF { get { return "DWF"; } }
            public static string StrCleanConverterExcel { get { return "Microsoft Excel"; } }
            public static string StrCleanConverterImage { get { return "Images"; } }
            public static string StrCleanConverterMime { get { return "E-mail"; } }
            public static string StrCleanConverterPostScript { get { return "PostScript"; } }
            public static string StrCleanConverterPowerPoint { get { return "Microsoft PowerPoint"; } }
            public static string StrCleanConverterRevit { get { return "Revit"; } }
            public static string StrCleanConverterSolidWorks { get { return "SolidWorks"; } }
            public static string StrCleanConverterWord { get { return "Microsoft Word"; } }
            public static string StrColumnApplication { get { return "Application"; } }
            public static string StrColumnFilename { get { return "File Name"; } }
            public static string StrDefault { get { return "Default"; } }
            public static string StrErrCaptionCritical { get { return "Critical Error"; } }
            public static string StrErrCaptionPrinter { get { return "Mirilix PDF Printer"; } }
            public static string StrErrCaptionUnhandled { get { return "Unhandled Error"; } }
            public static string StrErrDirectoryNotRooted { get { return "Please enter a full folder path."; } }
            public static string StrErrDirectoryWizard { get { return "The folder does not exist. Create it?"; } }
            public static string StrErrDirectoryWizardFailed { get { return "The folder could not be created."; } }
            public static string StrErrDuplicateStapler { get { return "Stapler is already running."; } }
            public static string StrErrDwgDwf { get { return "Only DWG files can be converted to DWF."; } }
            public static string StrErrEmptyFile { get { return "One or more files are empty and cannot be converted."; } }
            public static string StrErrEnterFilename { get { return "Please enter an output file name."; } }
            public static string StrErrEnterFiletype { get { return "Please choose an output file type."; } }
            public static string StrErrInvalidFileTypes { get { return "One or more files are of a type that cannot be converted."; } }
            public static string StrErrInvalidPath { get { return "The folder path is not valid."; } }
            public static string StrErrMain { get { return "An unexpected error occurred."; } }
            public static string StrErrPreProcessFileLocked { get { return "Files in use by another program:"; } }
            public static string StrErrPreProcessFileNotFound { get { return "Files not found:"; } }
            public static string StrErrPreProcessFilePermissions { get { return "Files that cannot be read:"; } }
            public static string StrErrPreProcessPasswordRequired { get { return "Files that need a password:"; } }
            public static string StrErrPreProcessUnknownError { get { return "Files with an unknown error:"; } }
            public static string StrErrPreProcessXFAError { get { return "Files with XFA forms:"; } }
            public static string StrErrPrinting { get { return "An error occurred while converting the printed file."; } }
            public static string StrErrShowingError { get { return "An error occurred while showing an error."; } }
            public static string StrMirilixStapler { get { return "Mirilix Stapler"; } }
            public static string StrNone { get { return "None"; } }
            public static string StrOK { get { return "OK"; } }
            public static string StrSecureFileError { get { return "One or more files are secured and cannot be stapled."; } }
            public static string StrSecureSingleFileError { get { return "{0} is secured and cannot be stapled."; } }
            public static string StrTitleConfirmOverwrite { get { return "Confirm Overwrite"; } }
            public static string StrWarnStaplerWizardOverwrite { get { return "{0} already exists. Overwrite it?"; } }
            public static string StrXFAFileError { get { return "Files with XFA forms cannot be stapled."; } }
            public static string StrZero { get { return "0"; } }
            public static string Text_NewJob { get { return "New Job"; } }
            public static string Text_Settings { get { return "Options"; } }
            public static string Text_StaplerPreProcessErrors { get { return "Stapler"; } }
            public static string ToolBarButton3 { get { return "Directory"; } }
        }
    }

    public static class LocalizationUtil
    {
        /// <summary>
        /// No other language is installed here.
        /// </summary>
        public static bool TryProcessLanguage(out CultureInfo pCulture)
        {
            pCulture = null;
            return false;
        }
    }
}

namespace Mirilix.Core.Localization
{
    public class CoreLoc
    {
        public static class Translated
        {
            public static string SubProductCopyConverter { get { return "PDF"; } }
        }
    }
}
