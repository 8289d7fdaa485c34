/*
 * Enumerations shared across the tool: version comparison outcomes from CompareVersion, page
 * identifiers, the burn-in outcome, and icon kinds that GetIconPath maps to image URIs.
 */
using System.Windows.Controls;

namespace BurnInTool.ENUM
{
    public enum VerCompareResult
    { 
        EXCEPTION_ERROR,
        CURRENT_DEVICE_VERSION_EMPTY,
        CONTAINS_NON_NUMBERIC_CHARACTERS,
        FROMAT_ERROR,
        SAME_VERSION,
        UPDATE_GRADE,
        DOWN_GRADE
    }

    public enum CurrentPage
    { 
        None,
        NO_DEVICE_PAGE,
        UPDATE_INFO_PAGE,
        BURN_IN_PAGE,
        CONFIRMATION_PAGE,
        FINAL_RESULT_PAGE,
    };

    public enum BurnInResult
    { 
        /// <summary>
        /// This is the first member, so it is the default value, and Singleton starts eBurnInResult
        /// here.
        /// </summary>
        BURN_IN_UNKNOWN,
        BURN_IN_SUCCESS,
        BURN_IN_FAIL
    }

    public enum IconType
    { 
        ICON_INFO,
        ICON_WARING,
        ICON_UPDATE_FAIL,
        ICON_FW_UPDATE,
        ICON_UPDATE_COMPLETE
    }
}
