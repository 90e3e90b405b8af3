/*
 * Builds preview elements for ribbon panel items: createElement dispatches on the CuiObject's
 * Name, and for RibbonControl and RibbonGalleryControl on its Id, to a builder that makes a WPF
 * control filled with sample content. Each builder that returns an element wraps its control in a
 * CUICustomToggleButton whose objData is the item. It then returns that wrapper inside a
 * RibbonToggleButtonWpfElement or RibbonSplitButtonWpfElement. Each wrapper's IsCheckedChangeEvent
 * goes to cBtn_IsCheckedChangeEvent, which broadcasts MC_PREVIEW_MACRO with the item on the shared
 * message center, so toggling a wrapper reports its item. Button images come from the item's own
 * image names, from the macro it references, or from a fixed table keyed by Id.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Text;
using ZwRibbonBase;
using ZcUd;
using Size = System.Drawing.Size;
using System.IO;
using ZwRibbonControls.CUIControls;

namespace SollaTro
{
    /// <summary>
    /// Holds no fields, so one instance can build elements for any number of previews; each call
    /// returns a fresh control tree.
    /// </summary>
    class PanelPreviewElementFactory : IRibbonElementFactory
    {
        public PanelPreviewElementFactory()
        {

        }

        /// <summary>
        /// Exposes the size, margin, tooltip, tag and dependency properties of the wrapped
        /// FrameworkElm. Every member except the ToolTip setter reads or writes FrameworkElm
        /// without a null check, so it relies on the element passed to the constructor. ToolTip is
        /// write-only and skips a null element.
        /// </summary>
        public class WindowsControlWPFElementBase : ZcRi.ZwWpfElement
        {
            public double Width
            {
                get
                {
                    return this.FrameworkElm.Width;
                }
                set
                {
                    this.FrameworkElm.Width = value;
                }
            }

            public double Height
            {
                get
                {
                    return this.FrameworkElm.Height;
                }
                set
                {
                    this.FrameworkElm.Height = value;
                }
            }

            public System.Windows.Thickness Margin
            {
                get
                {
                    return this.FrameworkElm.Margin;
                }
                set
                {
                    this.FrameworkElm.Margin = value;
                }
            }

            public object ToolTip
            {
                set
                {
                    if (this.FrameworkElm != null)
                        this.FrameworkElm.ToolTip = value;
                }
            }

            public object Tag
            {
                get
                {
                    return this.FrameworkElm.Tag;
                }
                set
                {
                    this.FrameworkElm.Tag = value;
                }
            }

            public void SetValue(System.Windows.DependencyProperty dp, object value)
            {
                this.FrameworkElm.SetValue(dp, value);
            }

            public WindowsControlWPFElementBase(string uid, EnumControlType ctrlType, IWPFElement parentElm, System.Windows.FrameworkElement frameworkElm)
                : base(uid, ctrlType, parentElm, frameworkElm)
            { }
        }
        /// <summary>
        /// Member for member the same as WindowsControlWPFElementBase, including the null check
        /// that only the ToolTip setter makes.
        /// </summary>
        public class CustomControlWPFElementBase : ZcRi.ZwWpfElement
        {
            public double Width
            {
                get
                {
                    return this.FrameworkElm.Width;
                }
                set
                {
                    this.FrameworkElm.Width = value;
                }
            }

            public double Height
            {
                get
                {
                    return this.FrameworkElm.Height;
                }
                set
                {
                    this.FrameworkElm.Height = value;
                }
            }

            public System.Windows.Thickness Margin
            {
                get
                {
                    return this.FrameworkElm.Margin;
                }
                set
                {
                    this.FrameworkElm.Margin = value;
                }
            }

            public object ToolTip
            {
                set
                {
                    if (this.FrameworkElm != null)
                        this.FrameworkElm.ToolTip = value;
                }
            }   //ToolTip

            public object Tag
            {
                get
                {
                    return this.FrameworkElm.Tag;
                }
                set
                {
                    this.FrameworkElm.Tag = value;
                }
            }   //Tag

            public void SetValue(System.Windows.DependencyProperty dp, object value)
            {
                this.FrameworkElm.SetValue(dp, value);
            }  //SetValue

            public CustomControlWPFElementBase(string uid, EnumControlType ctrlType, IWPFElement parentElm, System.Windows.FrameworkElement frameworkElm)
                : base(uid, ctrlType, parentElm, frameworkElm)
            { }  //构造函数
        }  //CustomControlWPFElementBase


        /// <summary>
        /// Entry point for the preview: returns null for a null item, for a Name outside the list
        /// below, and whenever the chosen builder returns null.
        /// </summary>
        public IWPFElement createElement(object cuiObj, IWPFElement parentElm)
        {
            if (cuiObj == null)
                return null;

            CuiObject data = cuiObj as CuiObject;
            IWPFElement ele = null;

            // Dispatch is on the Name string, not the runtime type; each builder casts again and
            // returns null when the cast fails, so a Name that disagrees with the type yields no
            // element.
            switch (data.Name)
            {
                case "RibbonButton":
                    ele = createRibbonButton(data, parentElm);
                    break;
                case "RibbonCommandButton":
                    ele = createRibbonCommandButton(data, parentElm);
                    break;
                case "RibbonDataBoundDropDown":
                    ele = createRibbonDataBoundDropDown(data, parentElm);
                    break;
                case "RibbonSeparator":
                    ele = createRibbonSeparator(data, parentElm);
                    break;
                case "RibbonSplitButton":
                    ele = createRibbonSplitButton(data, parentElm);
                    break;
                case "RibbonToggleButton":
                    ele = createRibbonToggleButton(data, parentElm);
                    break;
                case "DialogBoxLauncher":
                    ele = createDialogboxLauncher(data, parentElm);
                    break;
                case "RibbonPanelBreak":
                    ele = createRibbonPanelBreak(data, parentElm);
                    break;
                case "RibbonControl":
                case "RibbonGalleryControl":
                    {
                        // The Id comes from whichever cast succeeds, with the gallery cast applied
                        // last; an item that is neither keeps the empty Id and falls to the
                        // default branch.
                        string sID = string.Empty;
                        RibbonControl ctrl = data as RibbonControl;
                        if (ctrl != null)
                            sID = ctrl.Id;
                        RibbonGalleryControl galleryCtrl = data as RibbonGalleryControl;
                        if (galleryCtrl != null)
                            sID = galleryCtrl.Id;
                        // Most cases accept two spellings of one control, and both spellings lead
                        // to the same builder.
                        switch (sID)
                        {
                            case "LayerControl":
                                ele = createLayerControl(data, parentElm);
                                break;
                            case "AcObjectColorCombo":
                            case "ZwObjectColorCombo":
                                ele = createAcObjectColorCombo(data, parentElm);
                                break;
                            case "AcLineWeightCombo":
                            case "ZwLineWeightCombo":
                                ele = createAcLineWeightCombo(data, parentElm);
                                break;
                            case "AcLinetypeCombo":
                            case "ZwLinetypeCombo":
                                ele = createAcLinetypeCombo(data, parentElm);
                                break;
                            case "AcTextStyleCombo":
                            case "ZwTextStyleCombo":
                                ele = createAcTextStyleCombo(data, parentElm);
                                break;
                            case "AcRibbonFindTextControl":
                            case "ZwRibbonFindTextControl":
                                ele = createAcRibbonFindTextControl(data, parentElm);
                                break;
                            case "AcTFontSizeCombo":
                            case "ZwTFontSizeCombo":
                                ele = createAcTFontSizeCombo(data, parentElm);
                                break;
                            case "AcDimensionStyleCombo":
                            case "ZwDimensionStyleCombo":
                                ele = createAcDimensionStyleCombo(data, parentElm);
                                break;
                            case "AcMultiLeaderStyleCombo":
                            case "ZwMultiLeaderStyleCombo":
                                ele = createAcMultiLeaderStyleCombo(data, parentElm);
                                break;
                            case "AcTableStyleCombo":
                            case "ZwTableStyleCombo":
                                ele = createAcTableStyleCombo(data, parentElm);
                                break;
                            case "AcNamedUcsCombo":
                            case "ZwNamedUcsCombo":
                                ele = createAcNamedUcsCombo(data, parentElm);
                                break;
                            case "AcVisualStyleGalleryControl":
                            case "ZwVisualStyleGalleryControl":
                                ele = createAcVisualStyleGalleryControl(data, parentElm);
                                break;
                            case "AcArcCircleSmoothingSpinner":
                            case "ZwArcCircleSmoothingSpinner":
                                ele = createAcArcCircleSmoothingSpinner(data, parentElm);
                                break;
                            case "AcNamedViewControl":
                            case "ZwNamedViewControl":
                                ele = createAcNamedViewControl(data, parentElm);
                                break;
                            case "AcViewPortList":
                            case "ZwViewPortList":
                                ele = createAcViewPortList(data, parentElm);
                                break;
                            case "AcNumericSpinnerControl":
                            // Here the second spelling has no prefix at all, unlike the other
                            // pairs.
                            case "NumericSpinnerControl":
                                ele = createAcNumericSpinnerControl(data, parentElm);
                                break;
                            case "AcPlotStyleCombo":
                            case "ZwPlotStyleCombo":
                                ele = createAcPlotStyleCombo(data, parentElm);
                                break;
                            case "AcLayerStateCombo":
                            case "ZwLayerStateCombo":
                                ele = createAcLayerStateCombo(data, parentElm);
                                break;
                            case "AcRibbonEmptyRowAligner":
                            // The empty row aligner gets no element; ele stays null and
                            // createElement returns null.
                            case "ZwRibbonEmptyRowAligner":
                                break;
                            default:
                                // Any other Id, including the empty one, previews as a plain combo
                                // with no text.
                                ele = createCommonCombox(data, parentElm, null);
                                break;
                        }
                    }
                    break;

                default:
                    break;
            }
            return ele;
        }

        protected IWPFElement createRibbonButton(CuiObject data, IWPFElement parentElm)
        {
            // Plain ribbon buttons go through the toggle builder, which casts to
            // RibbonToggleButton, so the result is null unless the item is also one.
            return createRibbonToggleButton(data, parentElm);
        }

        /// <summary>
        /// Previews a command button from its own PropSmallImage and PropLargeImage names, without
        /// the macro lookup that the split and toggle builders make.
        /// </summary>
        protected IWPFElement createRibbonCommandButton(CuiObject data, IWPFElement parentElm)
        {
            RibbonToggleButtonWpfElement easyElement = null;

            RibbonCommandButton CtrlCmdBtn = data as RibbonCommandButton;
            if (CtrlCmdBtn == null)
                return easyElement;

            // The wrapper holds the visible ribbon button, and the element handed back holds the
            // wrapper, keyed by the item's UID.
            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            // The ribbon button is what the preview shows; below it gets images and a label but no
            // command.
            EvnoTec.Controls.ZwRibbon.RibbonButton pCtrlCmdBtnCtrl = new EvnoTec.Controls.ZwRibbon.RibbonButton();
            easyElement = new RibbonToggleButtonWpfElement(CtrlCmdBtn.UID, EnumControlType.wet_toggle_btn, parentElm, sc);

            string sText = CtrlCmdBtn.Text;
            // A null or empty Text falls back to PropName.
            if (String.IsNullOrEmpty(sText))
                sText = CtrlCmdBtn.PropName;

            // These are image names, resolved by UiCreatorResUtil against the item's database
            // below.
            string strMacroSmallImage = CtrlCmdBtn.PropSmallImage;
            string strMacroLargeImage = CtrlCmdBtn.PropLargeImage;

            string strButtonStyle = CtrlCmdBtn.ButtonStyle;


            // The ButtonStyle string is converted once, and the same value chooses both the image
            // slot and whether a label is set.
            EnumCmdButtonStyle eButtonStyle = ZwWpfHelp.String2ButtonStyle(strButtonStyle);

            // Text-above-image and image-above-text fill the large image slot, text-only and
            // image-only fill the small one; any other style gets no image.
            switch (eButtonStyle)
            {
                case EnumCmdButtonStyle.eTextAboveImage:
                case EnumCmdButtonStyle.eImageAboveText:
                    // Both slots pass the item's database and its CUIX path, so an image name
                    // resolves against that file; the size argument is 16x16 for the large slot
                    // too.
                    pCtrlCmdBtnCtrl.LargeImageSource = UiCreatorResUtil.GetImageFromFile(data.Database, data.Database.CuixFilePathName, strMacroLargeImage, new Size(16, 16));
                    break;
                case EnumCmdButtonStyle.eTextOnly:
                case EnumCmdButtonStyle.eImageOnly:
                    pCtrlCmdBtnCtrl.SmallImageSource = UiCreatorResUtil.GetImageFromFile(data.Database, data.Database.CuixFilePathName, strMacroSmallImage, new Size(16, 16));
                    break;
            }

            // A label is set only for text-above-image and text-only, so image-above-text and
            // image-only previews show no text, while text-only buttons still get a small image
            // loaded.
            if (eButtonStyle == EnumCmdButtonStyle.eTextAboveImage || eButtonStyle == EnumCmdButtonStyle.eTextOnly)
                pCtrlCmdBtnCtrl.Label = sText;

            // objControl is what the wrapper displays; objData is the item that
            // cBtn_IsCheckedChangeEvent reports when the wrapper is toggled.
            sc.objControl = pCtrlCmdBtnCtrl;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new ZwRibbonControls.CUIControls.CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            return easyElement;
        }

        protected IWPFElement createRibbonDataBoundDropDown(CuiObject data, IWPFElement parentElm)
        {
            // Data-bound drop-downs reuse the split button builder, which returns null unless the
            // item casts to RibbonSplitButton.
            return createRibbonSplitButton(data, parentElm);
        }

        protected IWPFElement createRibbonSeparator(CuiObject data, IWPFElement parentElm)
        {
            // A null item gives no element; any other item, whatever its type, gets the separator.
            if (data == null)
                return null;

            // The separator is a 1-wide, 20-high opaque rectangle with a 2-pixel margin,
            // vertically centred.
            System.Windows.Shapes.Rectangle pSepCtrl = new System.Windows.Shapes.Rectangle();
            pSepCtrl.Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 185, 201, 218));
            pSepCtrl.Width = 1.0;
            pSepCtrl.Height = 20.0;
            pSepCtrl.VerticalAlignment = VerticalAlignment.Center;
            pSepCtrl.Margin = new System.Windows.Thickness(2);

            RibbonToggleButtonWpfElement easyElement = null;

            // Wrapping it in the same toggle wrapper lets a separator be clicked and reported like
            // any other item.
            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = pSepCtrl;
            sc.objData = data;            
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            // Every separator's element gets the literal id "RibbonSeparator" instead of a UID, so
            // separators cannot be told apart by id.
            easyElement = new RibbonToggleButtonWpfElement("RibbonSeparator", EnumControlType.wet_toggle_btn, parentElm, sc);

            return easyElement;
        }

        /// <summary>
        /// Looks up the image names of the macro whose id is sMenuMacroID in the database's menu
        /// group.
        /// </summary>
        protected bool GetElementCommand(Database db, string sMenuMacroID, out string strSmallImageName, out string strLargeImageName)
        {
            bool bResult = false;
            strSmallImageName = string.Empty;
            strLargeImageName = string.Empty;

            // Iterates the macro groups in their stored order, so when several groups define the
            // same id, the first one decides.
            foreach (CuiObject cuiObj in db.MenuGroup.MacroGroups)
            {
                // Only MacroGroup entries are searched; other objects in MacroGroups are passed
                // over.
                if (cuiObj is MacroGroup)
                {
                    MenuMacro mm = (cuiObj as MacroGroup).GetMenuMacroById(sMenuMacroID);
                    // A group without that id, or whose MenuMacro has no Macro, moves the search
                    // on to the next group.
                    if (mm == null || mm.Macro == null)
                        continue;
                    if (mm.Macro.SmallImage != null)
                    {
                        strSmallImageName = mm.Macro.SmallImage.SmallImageName;
                        bResult = true;
                    }

                    if (mm.Macro.LargeImage != null)
                    {
                        strLargeImageName = mm.Macro.LargeImage.LargeImageName;
                        bResult = true;
                    }

                    // The first group holding the macro ends the search even if it has neither
                    // image, in which case both names stay empty and the result is false.
                    break;
                }
            }

            // True when at least one name was found; callers load images only on true, so a macro
            // without images leaves the button bare.
            return bResult;
        }

        /// <summary>
        /// Used when a button has no MenuMacroID: maps fixed command ids to built-in image resource
        /// names, the same name for the small and large image.
        /// </summary>
        protected bool GetElementCommand(string strId, out string strSmallImageName, out string strLargeImageName)
        {
            strSmallImageName = string.Empty;
            strLargeImageName = string.Empty;
            // Most branches accept two spellings of one command; the field display and help
            // branches accept one.
            if (strId == "AcPropertiesCommandToggleButton" || strId == "ZwPropertiesToggleButton")
            {
                strSmallImageName = "ZWRC_MODIFY";
                strLargeImageName = "ZWRC_MODIFY";
            }
            else if (strId == "AcToolPaletteCommandToggleButton" || strId == "ZwToolPalettesToggleButton")
            {
                strSmallImageName = "ZWRC_TPALETTE";
                strLargeImageName = "ZWRC_TPALETTE";
            }
            else if (strId == "AcCommandLineCommandToggleButton" || strId == "ZwCommandLineToggleButton")
            {
                strSmallImageName = "ZWRC_COMMANDLINE";
                strLargeImageName = "ZWRC_COMMANDLINE";
            }
            else if (strId == "AcQuickCalcCommandToggleButton" || strId == "ZwQuickCalcToggleButton")
            {
                strSmallImageName = "ZWRC_QUICKCALC";
                strLargeImageName = "ZWRC_QUICKCALC";
            }
            else if (strId == "AcDesignCenterCommandToggleButton" || strId == "ZwDesignCenterToggleButton")
            {
                strSmallImageName = "ZWRC_ADCENTER";
                strLargeImageName = "ZWRC_ADCENTER";
            }
            else if (strId == "AcLayerManagerToggleButton" || strId == "ZwLayerManagerToggleButton")
            {
                strSmallImageName = "ZWRC_LAYERS";
                strLargeImageName = "ZWRC_LAYERS";
            }else if(strId == "ZwFielddisplayToggleButton")
            {
                strSmallImageName = "ZWRC_FIELDDISPLAY";
                strLargeImageName = "ZWRC_FIELDDISPLAY";
            }
            else if (strId == "AcQATNew" || strId == "ID_QTNew")
            {
                strSmallImageName = "ZWRC_NEW";
                strLargeImageName = "ZWRC_NEW";
            }
            else if (strId == "AcQATOpen" || strId == "ID_QTOpen")
            {
                strSmallImageName = "ZWRC_OPEN";
                strLargeImageName = "ZWRC_OPEN";
            }
            else if (strId == "AcQATSave" || strId == "ID_QTSave")
            {
                strSmallImageName = "ZWRC_SAVE";
                strLargeImageName = "ZWRC_SAVE";
            }
            else if (strId == "AcQATSaveAs" || strId == "ID_QTSaveAs")
            {
                strSmallImageName = "ZWRC_SAVEAS";
                strLargeImageName = "ZWRC_SAVEAS";
            }
            else if (strId == "AcQATPlot" || strId == "ID_QTPrint")
            {
                strSmallImageName = "ZWRC_PRINT";
                strLargeImageName = "ZWRC_PRINT";
            }
            else if (strId == "AcQATUndo" || strId == "ID_QTUndo")
            {
                strSmallImageName = "ZWRC_UNDO";
                strLargeImageName = "ZWRC_UNDO";
            }
            else if (strId == "AcQATRedo" || strId == "ID_QTRedo")
            {
                strSmallImageName = "ZWRC_REDO";
                strLargeImageName = "ZWRC_REDO";
            }
            else if (strId == "AcQATPlotPrev" || strId == "ID_PltPrev")
            {
                strSmallImageName = "ZWRC_PREVIEW";
                strLargeImageName = "ZWRC_PREVIEW";
            }
            else if (strId == "ID_QTHelp")
            {
                strSmallImageName = "ZWRC_HELP";
                strLargeImageName = "ZWRC_HELP";
            }

            // An unmatched id falls back to ZWRC_TB_SMILEY, so this overload never leaves the
            // names empty and always returns true; for example, an id "MyButton" yields
            // ZWRC_TB_SMILEY for both sizes.
            if(string.IsNullOrEmpty(strSmallImageName) && string.IsNullOrEmpty(strLargeImageName))
            {
                strSmallImageName = "ZWRC_TB_SMILEY";
                strLargeImageName = "ZWRC_TB_SMILEY";
            }
            return true;
        }

        /// <summary>
        /// Previews a split button with its own Text as the label and the image of its first
        /// sub-element.
        /// </summary>
        protected IWPFElement createRibbonSplitButton(CuiObject data, IWPFElement parentElm)
        {
            RibbonSplitButtonWpfElement easyElement = null;

            // Returns null, not an empty element, when the item is not a RibbonSplitButton.
            RibbonSplitButton splitButton = data as RibbonSplitButton;
            if (splitButton == null)
                return easyElement;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();

            // The element id is the split button's UID, and its control type is wet_splitbutton.
            easyElement = new RibbonSplitButtonWpfElement(splitButton.UID, EnumControlType.wet_splitbutton, parentElm, sc);

            ZcUd.CuiObjectContainer container = null;
            // Sub-elements that are not a CuiObjectContainer leave container null, and the button
            // then has no image.
            if (splitButton.RibboSplitButtonSubElements != null)
                container = splitButton.RibboSplitButtonSubElements as ZcUd.CuiObjectContainer;
            string sText = splitButton.Text;
            string strButtonStyle = splitButton.ButtonStyle;
            EnumCmdButtonStyle eButtonStyle = ZwWpfHelp.String2ButtonStyle(strButtonStyle);
            // The ribbon split button control is created even when there is no child to take an
            // image from, so a split button without children still previews with its label.
            EvnoTec.Controls.ZwRibbon.RibbonSplitButton pRbSplitButtonCtrl = new EvnoTec.Controls.ZwRibbon.RibbonSplitButton();            

            if (container != null)
            {
                // An empty container also leaves the image empty.
                if (container.ChildCount > 0)
                {
                    // Only the first child is examined, and only when it is a RibbonCommandButton;
                    // a first child of any other kind leaves the image empty.
                    RibbonCommandButton ribbonCommandButton = container[0] as RibbonCommandButton;
                    if (ribbonCommandButton != null)
                    {
                        bool bGetCommand = false;
                        string sSmallImage = string.Empty, sLargeImage = string.Empty;
                        // Without a MenuMacroID the fixed id table is used, which always succeeds;
                        // with one, the macro lookup can come back false and leave the button
                        // without an image.
                        if (String.IsNullOrEmpty(ribbonCommandButton.MenuMacroID))
                            bGetCommand = GetElementCommand(ribbonCommandButton.Id, out sSmallImage, out sLargeImage);
                        else
                            bGetCommand = GetElementCommand(splitButton.Database, ribbonCommandButton.MenuMacroID, out sSmallImage, out sLargeImage);
                        if (bGetCommand)
                        {                  
                            // Both image slots load at 16x16, whichever slot is filled.
                            Size size = new Size(16,16);
                            switch (eButtonStyle)
                            {
                                case EnumCmdButtonStyle.eTextAboveImage:
                                case EnumCmdButtonStyle.eImageAboveText:
                                    // Images load from the split button's own database and file,
                                    // although the names came from the child command.
                                    pRbSplitButtonCtrl.LargeImageSource = UiCreatorResUtil.GetImageFromFile(data.Database, data.Database.CuixFilePathName, sLargeImage, size);
                                    break;
                                case EnumCmdButtonStyle.eTextOnly:
                                case EnumCmdButtonStyle.eImageOnly:
                                    pRbSplitButtonCtrl.SmallImageSource = UiCreatorResUtil.GetImageFromFile(data.Database, data.Database.CuixFilePathName, sSmallImage, size);
                                    break;
                            }
                        }
                    }
                }
            }

            // Same label rule as the command button: only text-above-image and text-only get the
            // Text.
            if (eButtonStyle == EnumCmdButtonStyle.eTextAboveImage || eButtonStyle == EnumCmdButtonStyle.eTextOnly)
                pRbSplitButtonCtrl.Label = sText;

            sc.objControl = pRbSplitButtonCtrl;
            sc.objData = data;            
            sc.IsCheckedChangeEvent += new ZwRibbonControls.CUIControls.CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            return easyElement;
        }

        /// <summary>
        /// Previews a toggle button, taking its images from its own MenuMacroID or Id and its label
        /// from its Text.
        /// </summary>
        protected IWPFElement createRibbonToggleButton(CuiObject data, IWPFElement parentElm)
        {
            RibbonToggleButtonWpfElement easyElement = null;

            // Returns null when the item does not cast to RibbonToggleButton.
            RibbonToggleButton CtrlToggleBtn = data as RibbonToggleButton;
            if (CtrlToggleBtn == null)
                return easyElement;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            EvnoTec.Controls.ZwRibbon.RibbonButton pCtrlToggleBtnCtrl = new EvnoTec.Controls.ZwRibbon.RibbonButton();
            easyElement = new RibbonToggleButtonWpfElement(CtrlToggleBtn.UID, EnumControlType.wet_toggle_btn, parentElm, sc);

            // Text is used unchanged, with no fallback to another property, unlike the command
            // button.
            string sText = CtrlToggleBtn.Text;

            string strButtonStyle = CtrlToggleBtn.ButtonStyle;
            EnumCmdButtonStyle eButtonStyle = ZwWpfHelp.String2ButtonStyle(strButtonStyle);
            bool bGetCommand = false;
            string sSmallImage = string.Empty, sLargeImage = string.Empty;
            // Example: a toggle with no MenuMacroID and Id "ZwLayerManagerToggleButton" gets
            // ZWRC_LAYERS, loaded into the small slot for an image-only style.
            if (String.IsNullOrEmpty(CtrlToggleBtn.MenuMacroID))
                bGetCommand = GetElementCommand(CtrlToggleBtn.Id, out sSmallImage, out sLargeImage);
            else
                bGetCommand = GetElementCommand(CtrlToggleBtn.Database, CtrlToggleBtn.MenuMacroID, out sSmallImage, out sLargeImage);
            // The Id overload always returns true, so only the macro path can skip this block.
            if (bGetCommand)
            {                
                Size size = new Size(16,16);
                switch (eButtonStyle)
                {
                    case EnumCmdButtonStyle.eTextAboveImage:
                    case EnumCmdButtonStyle.eImageAboveText:
                        pCtrlToggleBtnCtrl.LargeImageSource = UiCreatorResUtil.GetImageFromFile(data.Database, data.Database.CuixFilePathName, sLargeImage, size);
                        break;
                    case EnumCmdButtonStyle.eTextOnly:
                    case EnumCmdButtonStyle.eImageOnly:
                        pCtrlToggleBtnCtrl.SmallImageSource = UiCreatorResUtil.GetImageFromFile(data.Database, data.Database.CuixFilePathName, sSmallImage, size);
                        break;
                }
            }

            if (eButtonStyle == EnumCmdButtonStyle.eTextAboveImage || eButtonStyle == EnumCmdButtonStyle.eTextOnly)
                pCtrlToggleBtnCtrl.Label = sText;

            sc.objControl = pCtrlToggleBtnCtrl;
            sc.objData = data;            
            sc.IsCheckedChangeEvent += new ZwRibbonControls.CUIControls.CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            return easyElement;
        }

        protected IWPFElement createDialogboxLauncher(CuiObject data, IWPFElement parentElm)
        {
            // Dialog box launchers get no preview element.
            return null;
        }

        protected IWPFElement createRibbonPanelBreak(CuiObject data, IWPFElement parentElm)
        {
            // Panel breaks get no preview element.
            return null;
        }

        /// <summary>
        /// Chooses the fields by the Name string and then casts, so Name must agree with the type.
        /// For any other Name, only strName is filled and false is returned.
        /// </summary>
        private bool getControlInfo(CuiObject data, out string strName, out string strId, out string strUID, out string strMinWidth)
        {
            strName = null;
            strId = null;
            strUID = null;
            strMinWidth = null;

            // Callers ignore the result and rely on the out values, which stay null for unknown
            // kinds.
            if (data == null)
                return false;

            strName = data.Name;
            if (strName == "RibbonControl")
            {
                RibbonControl ribbonControl = data as RibbonControl;
                strUID = ribbonControl.UID;
                strId = ribbonControl.Id;
                strMinWidth = ribbonControl.MinWidth;
            }
            else if (strName == "RibbonGalleryControl")
            {
                // Gallery controls carry the same three fields as ribbon controls, read through
                // their own type.
                RibbonGalleryControl ribbonGallery = data as RibbonGalleryControl;
                strUID = ribbonGallery.UID;
                strId = ribbonGallery.Id;
                strMinWidth = ribbonGallery.MinWidth;
            }
            else
                return false;

            return true;
        }

        /// <summary>
        /// Previews an item as an empty 60x40 button inside the toggle wrapper.
        /// </summary>
        protected IWPFElement createDefaultPreviewCtrl(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            // name is overwritten by getControlInfo, which sets it to the same data.Name.
            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            // The return value is ignored; for kinds other than the two controls, uid and minWidth
            // stay null, so the element is created with a null id.
            getControlInfo(data, out name, out id, out uid, out minWidth);

            // A fixed size, independent of MinWidth, unlike the combo previews.
            System.Windows.Controls.Button ctrl = new System.Windows.Controls.Button();
            ctrl.Width = 60;
            ctrl.Height = 40;

            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = ctrl;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);
            
            // The element is marked wet_toggle_btn, like the button previews.
            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_toggle_btn, parentElm, sc);
            return easyElement;
        }

        /// <summary>
        /// Shared combo preview: an empty combo, or one whose single selected entry is
        /// strDisplayText.
        /// </summary>
        protected IWPFElement createCommonCombox(CuiObject data, IWPFElement parentElm, string strDisplayText)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            CUIPreviewComboBox ctrl = new CUIPreviewComboBox();
            if (ctrl != null)
            {
                // Width is MinWidth parsed as an integer, or 150 when MinWidth is null or empty;
                // for example, "200" gives 200, while a value such as "200.5" makes
                // Convert.ToInt32 throw a FormatException. The other builders use the same rule.
                ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);
                if (strDisplayText != null)
                {
                    // The display text is the only item, and selecting index 0 makes the combo
                    // show it.
                    ctrl.Items.Add(strDisplayText);
                    ctrl.SelectedIndex = 0;
                }
            }
            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = ctrl;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            // Combo previews are marked wet_combo even though the wrapper is a toggle button.
            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        /// <summary>
        /// Previews the layer control as one selected layer named "0", with every state flag off
        /// and a white colour.
        /// </summary>
        protected IWPFElement createLayerControl(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            CUIPreviewComboBoxLayer ctrl = new CUIPreviewComboBoxLayer();
            if (ctrl != null)
            {
                // The LayerInfo entry is the only item; selecting it makes the closed combo show
                // layer "0".
                LayerInfo li = new LayerInfo();
                li.IsFrozen = false;
                li.IsSwitchOn = false;
                li.IsLocked = false;
                li.IsLayFrozen = false;
                li.LayerColor = Colors.White;
                li.LayerName = "0";
                li.IsModified = false;
                ctrl.Items.Add(li);
                ctrl.SelectedIndex = 0;
                // Width follows the MinWidth-or-150 rule from createCommonCombox.
                ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);
            }
            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = ctrl;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        /// <summary>
        /// Colour, lineweight and linetype previews share a layout: a two-column grid with a 16x16
        /// resource icon in the auto-width first column and the combo in the second.
        /// </summary>
        protected IWPFElement createAcObjectColorCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            CUIPreviewComboBoxColor ctrl = new CUIPreviewComboBoxColor();
            LayerMetaInfo li = new LayerMetaInfo();
            // The single entry's text is the ID_CUI4011 resource string, also used for the
            // lineweight and linetype entries.
            li.ColorName = CuiResourceUtil.GetString("ID_CUI4011");
            ctrl.Items.Add(li);
            ctrl.SelectedIndex = 0;
            // The width applies to the combo alone; the grid adds the icon column and a 1-pixel
            // margin around both.
            ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);

            Grid grid = new Grid();
            grid.Margin = new Thickness(1);

            // The first column sizes to the icon; the second, with the default star width, takes
            // the remaining space for the combo.
            ColumnDefinition column1 = new ColumnDefinition();
            column1.Width = GridLength.Auto;
            grid.ColumnDefinitions.Add(column1);
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            // create the image object
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            // Two pixels of space on each side of the icon, none above or below.
            image.Margin = new Thickness(2, 0, 2, 0);
            image.SetValue(Grid.ColumnProperty, 0);
            // Icons are loaded by resource name from the item's own database and file, here
            // ZWRC_COLORS.
            image.Source = UiCreatorResUtil.GetImageFromFile(data.Database, data.Database.CuixFilePathName, "ZWRC_COLORS", new Size(16, 16));
            grid.Children.Add(image);

            // Column 1 places the combo beside the icon in the grid.
            ctrl.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(ctrl);

            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            // The grid, not the combo, becomes the wrapper's control, so the icon is part of the
            // preview.
            sc.objControl = grid;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            // The element's id is the item's UID, as read by getControlInfo.
            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        /// <summary>
        /// Same layout as the colour preview, with a LineWeightInfo entry and the ZWRC_LINEWEIGHT
        /// icon.
        /// </summary>
        protected IWPFElement createAcLineWeightCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            CUIPreviewComboBoxLineWeight ctrl = new CUIPreviewComboBoxLineWeight();
            LineWeightInfo li = new LineWeightInfo();
            li.LWName = CuiResourceUtil.GetString("ID_CUI4011");
            ctrl.Items.Add(li);
            ctrl.SelectedIndex = 0;
            ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);

            Grid grid = new Grid();
            grid.Margin = new Thickness(1);

            ColumnDefinition column1 = new ColumnDefinition();
            column1.Width = GridLength.Auto;
            grid.ColumnDefinitions.Add(column1);
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            // create the image object
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            image.Margin = new Thickness(2, 0, 2, 0);
            image.SetValue(Grid.ColumnProperty, 0);
            image.Source = UiCreatorResUtil.GetImageFromFile(data.Database, data.Database.CuixFilePathName, "ZWRC_LINEWEIGHT", new Size(16, 16));
            grid.Children.Add(image);

            ctrl.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(ctrl);

            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = grid;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        /// <summary>
        /// Same layout again, with a LineTypeInfo entry and the ZWRC_LINESTYLE icon.
        /// </summary>
        protected IWPFElement createAcLinetypeCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            CUIPreviewComboBoxLineType ctrl = new CUIPreviewComboBoxLineType();
            LineTypeInfo li = new LineTypeInfo();
            li.LtypeName = CuiResourceUtil.GetString("ID_CUI4011");
            ctrl.Items.Add(li);
            ctrl.SelectedIndex = 0;
            ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);

            Grid grid = new Grid();
            grid.Margin = new Thickness(1);

            ColumnDefinition column1 = new ColumnDefinition();
            column1.Width = GridLength.Auto;
            grid.ColumnDefinitions.Add(column1);
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            // create the image object
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            image.Margin = new Thickness(2, 0, 2, 0);
            image.SetValue(Grid.ColumnProperty, 0);
            image.Source = UiCreatorResUtil.GetImageFromFile(data.Database, data.Database.CuixFilePathName, "ZWRC_LINESTYLE", new Size(16, 16));
            grid.Children.Add(image);

            ctrl.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(ctrl);

            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = grid;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        /// <summary>
        /// Text style preview: one selected entry named "Standard" and no icon.
        /// </summary>
        protected IWPFElement createAcTextStyleCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            CUIPreviewComboBoxTextStyle ctrl = new CUIPreviewComboBoxTextStyle();
            if (ctrl != null)
            {
                FontMetaInfo li = new FontMetaInfo();
                li.sName = "Standard";
                ctrl.Items.Add(li);
                ctrl.SelectedIndex = 0;
                ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);
            }
            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = ctrl;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        /// <summary>
        /// The find-text preview fills its text box with the ID_CUI4010 resource string instead of
        /// adding list entries.
        /// </summary>
        protected IWPFElement createAcRibbonFindTextControl(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            CUIPreviewComboBoxFindText ctrl = new CUIPreviewComboBoxFindText();
            if (ctrl != null)
            {
                ctrl.TxtFind.Text = CuiResourceUtil.GetString("ID_CUI4010");
                // Width follows the MinWidth-or-150 rule; no items are added.
                ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);
            }
            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = ctrl;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        protected IWPFElement createAcTFontSizeCombo(CuiObject data, IWPFElement parentElm)
        {
            // Font size previews as the common combo showing "0.2000".
            return createCommonCombox(data, parentElm, "0.2000");
        }

        protected IWPFElement createAcDimensionStyleCombo(CuiObject data, IWPFElement parentElm)
        {
            // Dimension, multileader and table style previews each show "Standard" through the
            // common combo.
            return createCommonCombox(data, parentElm, "Standard");
        }

        protected IWPFElement createAcMultiLeaderStyleCombo(CuiObject data, IWPFElement parentElm)
        {
            return createCommonCombox(data, parentElm, "Standard");
        }

        protected IWPFElement createAcTableStyleCombo(CuiObject data, IWPFElement parentElm)
        {
            return createCommonCombox(data, parentElm, "Standard");
        }

        /// <summary>
        /// Named UCS preview: one selected entry from the IDS_CUI_PREVIEW_WORLD resource.
        /// </summary>
        protected IWPFElement createAcNamedUcsCombo(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            CUIPreviewComboBoxNamedUcs ctrl = new CUIPreviewComboBoxNamedUcs();
            if (ctrl != null)
            {
                UCSInfo li = new UCSInfo();
                // The entry's name is the localized string, selected so the closed combo shows it.
                li.szUcsName = CuiResourceUtil.GetString("IDS_CUI_PREVIEW_WORLD");
                ctrl.Items.Add(li);
                ctrl.SelectedIndex = 0;
                ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);
            }
            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = ctrl;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        /// <summary>
        /// Visual style preview: one selected entry from the ID_CUI4012 resource.
        /// </summary>
        protected IWPFElement createAcVisualStyleGalleryControl(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            CUIPreviewComboBoxVisualStyle ctrl = new CUIPreviewComboBoxVisualStyle();
            if (ctrl != null)
            {
                VisualStyleInfo li = new VisualStyleInfo();
                // This entry uses the CUI resources, while the viewport list entries below come
                // from the ribbon controls' resources.
                li.sName = CuiResourceUtil.GetString("ID_CUI4012");
                ctrl.Items.Add(li);
                ctrl.SelectedIndex = 0;
                ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);
            }
            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = ctrl;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        protected IWPFElement createAcArcCircleSmoothingSpinner(CuiObject data, IWPFElement parentElm)
        {
            // The arc and circle smoothing spinner uses the numeric spinner preview, icon
            // included.
            return createAcNumericSpinnerControl(data, parentElm);
        }

        /// <summary>
        /// Named view preview: a list of top, bottom and left view names from resources, the first
        /// one selected.
        /// </summary>
        protected IWPFElement createAcNamedViewControl(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            // The named view preview is a list box rather than a combo, but it is still marked
            // wet_combo.
            CUIPreviewListBoxVisual ctrl = new CUIPreviewListBoxVisual();
            if (ctrl != null)
            {
                ZwViewListInfo lbItem1 = new ZwViewListInfo();
                lbItem1.ViewName = CuiResourceUtil.GetString("IDS_CUI_PREVIEW_TOP_VIEW");

                ZwViewListInfo lbItem2 = new ZwViewListInfo();
                lbItem2.ViewName = CuiResourceUtil.GetString("IDS_CUI_PREVIEW_BOTTOM_VIEW");

                ZwViewListInfo lbItem3 = new ZwViewListInfo();
                lbItem3.ViewName = CuiResourceUtil.GetString("IDS_CUI_PREVIEW_LEFT_VIEW");

                ctrl.Items.Add(lbItem1);
                ctrl.Items.Add(lbItem2);
                ctrl.Items.Add(lbItem3);
                // Index 0 selects the top view entry.
                ctrl.SelectedIndex = 0;

                ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);
            }
            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = ctrl;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        protected IWPFElement createAcViewPortList(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            CUIPreviewComboBoxViewportList ctrl = new CUIPreviewComboBoxViewportList();
            if (ctrl != null)
            {
                // Only the width is set inside the block; the three entries are added after it.
                ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);
            }

            // Three entries from the ribbon controls' resources; unlike the other list previews,
            // no SelectedIndex is set.
            VisualStyleInfo li1 = new VisualStyleInfo();
            li1.sName = ZwRibbonControls.RibbonControlResUtil.GetString("ID_RB2120");
            VisualStyleInfo li2 = new VisualStyleInfo();
            li2.sName = ZwRibbonControls.RibbonControlResUtil.GetString("ID_RB2121");
            VisualStyleInfo li3 = new VisualStyleInfo();
            li3.sName = ZwRibbonControls.RibbonControlResUtil.GetString("ID_RB2122");

            // The order of li1 to li3 here is the display order.
            ctrl.Items.Add(li1);
            ctrl.Items.Add(li2);
            ctrl.Items.Add(li3);

            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            sc.objControl = ctrl;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            // Marked wet_combo, like the other list previews.
            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_combo, parentElm, sc);
            return easyElement;
        }

        /// <summary>
        /// Plot style and layer state previews are empty common combos.
        /// </summary>
        protected IWPFElement createAcPlotStyleCombo(CuiObject data, IWPFElement parentElm)
        {
            return createCommonCombox(data, parentElm, null);
        }
        protected IWPFElement createAcLayerStateCombo(CuiObject data, IWPFElement parentElm)
        {
            return createCommonCombox(data, parentElm, null);
        }

        /// <summary>
        /// Spinner preview: a grid holding the ZWRC_SMOOTH icon and a NumericSpinnerControl, on a
        /// background of the ribbon menu's selected colour.
        /// </summary>
        protected IWPFElement createAcNumericSpinnerControl(CuiObject data, IWPFElement parentElm)
        {
            if (data == null)
                return null;

            string name = data.Name;
            string uid = null;
            string id = null;
            string minWidth = null;

            getControlInfo(data, out name, out id, out uid, out minWidth);

            // The spinner takes no text entry; its content comes from the numeric settings below.
            ZwRibbonControls.NumericSpinnerControl ctrl = new ZwRibbonControls.NumericSpinnerControl();

            Grid grid = new Grid();
            grid.Margin = new Thickness(1);

            ColumnDefinition column1 = new ColumnDefinition();
            column1.Width = GridLength.Auto;
            grid.ColumnDefinitions.Add(column1);
            grid.ColumnDefinitions.Add(new ColumnDefinition());

            // create the image object
            System.Windows.Controls.Image image = new System.Windows.Controls.Image();
            // Icon spacing matches the combo previews: two pixels left and right.
            image.Margin = new Thickness(2, 0, 2, 0);
            image.SetValue(Grid.ColumnProperty, 0);
            image.Source = UiCreatorResUtil.GetImageFromFile(data.Database, data.Database.CuixFilePathName, "ZWRC_SMOOTH", new Size(16, 16));
            grid.Children.Add(image);

            // A fixed height of 20 and a 4-pixel margin on every side keep the spinner inside its
            // grid column.
            ctrl.Height = 20;
            ctrl.Margin = new Thickness(4);
            // A range of 0 to 20000, a value of 1000 and Precision 0 give the spinner fixed sample
            // content.
            ctrl.Maximum = 20000;
            ctrl.Minimum = 0;
            ctrl.Value = 1000;
            ctrl.Precision = 0;

            ctrl.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(ctrl);
            // Width follows the same MinWidth-or-150 rule, applied after the spinner is placed in
            // the grid.
            ctrl.Width = string.IsNullOrEmpty(minWidth) ? 150 : Convert.ToInt32(minWidth);

            SolidColorBrush solidBrush = new SolidColorBrush();
            // Only R, G and B are copied, so the brush is opaque whatever alpha the source colour
            // has.
            System.Windows.Media.Color mediaColor = System.Windows.Media.Color.FromRgb(ZwWpfHelp.mRibbonMenuSelectedBkgColor.R, ZwWpfHelp.mRibbonMenuSelectedBkgColor.G, ZwWpfHelp.mRibbonMenuSelectedBkgColor.B);
            solidBrush.Color = mediaColor;
            // The background covers the whole grid, icon column included.
            grid.Background = solidBrush;

            RibbonToggleButtonWpfElement easyElement = null;

            ZwRibbonControls.CUIControls.CUICustomToggleButton sc = new ZwRibbonControls.CUIControls.CUICustomToggleButton();
            // As with the colour combo, the grid becomes the wrapped control.
            sc.objControl = grid;
            sc.objData = data;
            sc.IsCheckedChangeEvent += new CUICustomToggleButton.IsCheckedChangeHandle(cBtn_IsCheckedChangeEvent);

            // The element is marked wet_spinner, the one builder here that uses that type.
            easyElement = new RibbonToggleButtonWpfElement(uid, EnumControlType.wet_spinner, parentElm, sc);
            return easyElement;
        }

        /// <summary>
        /// Shared handler for every wrapper built here: senders other than CUICustomToggleButton
        /// are ignored; otherwise MC_PREVIEW_MACRO is broadcast with the wrapped item as wParam,
        /// whatever the checked state in e.
        /// </summary>
        private void cBtn_IsCheckedChangeEvent(object sender, ZwWpfEventArgs e)
        {
            ZwRibbonControls.CUIControls.CUICustomToggleButton curToggleButton = null;
            if (sender is ZwRibbonControls.CUIControls.CUICustomToggleButton)
                curToggleButton = sender as ZwRibbonControls.CUIControls.CUICustomToggleButton;
            if (curToggleButton == null)
                return;
            // sender and curToggleButton are the same object; objData is the CuiObject assigned by
            // the builder that made this wrapper.
            ZwWpfHelp.m_MsgCenter.SendMessage(sender, null, MsgType.MC_PREVIEW_MACRO, curToggleButton.objData, null);
        }
    }
}  //namespace
