/*
 * Supplies the application's own wording for the DevExpress grid's column and group-panel menus,
 * filter popups and custom filter dialog by overriding the grid localizer's string lookup. Each
 * recognised GridStringId is mapped to a key with the "general." prefix. The text for that key is
 * fetched from the application-wide localizer returned by StreamCatcherApplication.GetLocalizer().
 * Any id without a case falls through to the base GridLocalizer. The grid uses these strings only
 * while an instance of this class is its active localizer.
 */
using DevExpress.XtraGrid.Localization;

namespace StreamCatcher.Localization {
    //DevExpressGridLocalizer class
    class DevExpressGridLocalizer : GridLocalizer {
        /// <summary>
        /// The grid calls this whenever it needs a caption. The application localizer is fetched
        /// again on every call rather than kept in a field, so the text always comes from whichever
        /// localizer the application returns at that moment.
        /// </summary>
        public override string GetLocalizedString(GridStringId id) 
		{
            // Every case returns directly, so no break statements are needed. A new id needs its
            // own case that returns a key, otherwise it silently keeps the DevExpress default.
            switch(id) {
				
				// Grouping panel context menu
				case GridStringId.MenuColumnGroupBox:
				{
                    return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.gruppierfeld");
				} //MenuColumnGroupBox
				
                case GridStringId.MenuColumnSortAscending:{
                    return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.aufsteigendSortieren");
                } //MenuColumnSortAscending
				
                case GridStringId.MenuColumnSortDescending:{
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.sortDescending");
                } //MenuColumnSortDescending
				
                case GridStringId.MenuColumnGroup:{
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.nachDiesemFeldGruppieren");
                } //MenuColumnGroup
				
                // Uses the same key as MenuGroupPanelClearGrouping further down. Ungrouping one
                // column from its header menu and clearing all grouping from the group panel
                // therefore show identical text.
                case GridStringId.MenuColumnUnGroup:{
                    return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.gruppierungAufheben");
                } //MenuColumnUnGroup
				
                // Shares the key general.spaltenauswahl with CustomizationCaption. The menu entry
                // that opens column customization and the title of that window always read the
                // same, and changing that one translation changes both.
                case GridStringId.MenuColumnColumnCustomization:{
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.spaltenauswahl");
                } //MenuColumnColumnCustomization
				
                case GridStringId.MenuColumnBestFit:{
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.optimaleBreite");
                } //MenuColumnBestFit
				
                case GridStringId.MenuColumnFilter:{
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.filter");
                } //MenuColumnFilter
				
                case GridStringId.MenuColumnClearFilter:{
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.filterAufheben");
                } //MenuColumnClearFilter
				
                case GridStringId.MenuColumnBestFitAllColumns:{
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.optimaleBreitealleSpalten");
                } //MenuColumnBestFitAllColumns
				
                case GridStringId.MenuColumnClearSorting:{
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.sortierungAufheben");
					}//MenuColumnClearSorting
					
				// Caption of the column customization window, as opposed to the menu entry that
				// opens it.
				case GridStringId.CustomizationCaption:
					{
						return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.spaltenauswahl");
					}//CustomizationCaption
					
				// The following three cases cover the group panel's own context menu: clearing all
				// grouping and expanding or collapsing every group row.
				case GridStringId.MenuGroupPanelClearGrouping:
				{
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.gruppierungAufheben");
				} //MenuGroupPanelClearGrouping

				case GridStringId.MenuGroupPanelFullExpand:{
						return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.expandAll");
				} //MenuGroupPanelFullExpand
				
                case GridStringId.MenuGroupPanelFullCollapse:{
						return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.collapseAll");
				} //MenuGroupPanelFullCollapse
				
                // The PopupFilter cases fill the fixed entries of a column header's filter
                // dropdown: show all, blanks, non-blanks and the entry that opens the custom
                // filter dialog.
                case GridStringId.PopupFilterAll: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.gridFilterAll");
                } //PopupFilterAll
				
                case GridStringId.PopupFilterBlanks: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.gridFilterEmpty");
                } //PopupFilterBlanks
				
                case GridStringId.PopupFilterCustom: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.gridFilterUserDefined");
                } //PopupFilterCustom
				
                case GridStringId.PopupFilterNonBlanks: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.gridFilterNotEmpty");
                } //PopupFilterNonBlanks
				
                // Unlike every other case, this returns a fixed literal instead of going through
                // the application localizer, so it reads the same in every language.
                case GridStringId.CustomFilterDialog2FieldCheck: {
					return "FieldCheck";
                } //CustomFilterDialog2FieldCheck
				
                // The cases from here to the default cover the custom filter dialog's buttons,
                // captions, condition names and the choice between its two ways of combining
                // conditions.
                case GridStringId.CustomFilterDialogCancelButton: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.cancel");
                } //CustomFilterDialogCancelButton
				
                case GridStringId.CustomFilterDialogCaption: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.bitteFilterEingeben"); 
                } //CustomFilterDialogCaption
				
                case GridStringId.CustomFilterDialogClearFilter: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.filterLoeschen");
                } //CustomFilterDialogClearFilter
				
                case GridStringId.CustomFilterDialogConditionBlanks: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.leer");
                } //CustomFilterDialogConditionBlanks
				
                // The condition names follow DevExpress's operator ids. EQU, NEQ, GT, GTE, LT and
                // LTE are comparisons, Like maps to general.enthaelt, and NotLike maps to
                // general.enthaeltNicht.
                case GridStringId.CustomFilterDialogConditionEQU: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.gleich");
                } //CustomFilterDialogConditionEQU
				
                case GridStringId.CustomFilterDialogConditionGT: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.groesser");
                } //CustomFilterDialogConditionGT
				
                case GridStringId.CustomFilterDialogConditionGTE: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.groesserOderGleich");
                } //CustomFilterDialogConditionGTE
				
                case GridStringId.CustomFilterDialogConditionLike: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.enthaelt");
                } //CustomFilterDialogConditionLike
				
                case GridStringId.CustomFilterDialogConditionLT: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.kleinerAls");
                } //CustomFilterDialogConditionLT
				
                case GridStringId.CustomFilterDialogConditionLTE: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.kleinerOderGleich");
                } //CustomFilterDialogConditionLTE
				
                case GridStringId.CustomFilterDialogConditionNEQ: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.ungleich");
                } //CustomFilterDialogConditionNEQ
				
                case GridStringId.CustomFilterDialogConditionNonBlanks: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.nichtLeer");
                } //CustomFilterDialogConditionNonBlanks
				
                case GridStringId.CustomFilterDialogConditionNotLike: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.enthaeltNicht");
                } //CustomFilterDialogConditionNotLike
				
                case GridStringId.CustomFilterDialogFormCaption: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.benutzerdefinierterFilter");
                } //CustomFilterDialogFormCaption
				
                case GridStringId.CustomFilterDialogOkButton: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.btnOK");
                } //CustomFilterDialogOkButton
				
                // The And and Or radio buttons decide how the dialog's conditions are joined.
                case GridStringId.CustomFilterDialogRadioAnd: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.filterAnd");
                } //CustomFilterDialogRadioAnd
				
                case GridStringId.CustomFilterDialogRadioOr: {
					return StreamCatcher.Main.StreamCatcherApplication.GetLocalizer().GetLocalizedString("general.filterOr");
                } //CustomFilterDialogRadioOr
					
				// Any id without its own case keeps the built-in DevExpress text.
				default:
					// Without this default, the switch would leave ids without a case with no
					// return value, and the method would not compile.
					return base.GetLocalizedString(id);
			}//switch
        }//GetLocalizedString
		
	}//DevExpressGridLocalizer
} //namespace
