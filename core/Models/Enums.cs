namespace Fusion.MobileHealthFund.Core.Models
{
    /// <summary>The kind of service a claim was for.</summary>
    public enum ClaimEffectiveType
    {
        Ancillary,
        Medical,
        Hospital,
        Dental,
        Ambulance,
    }

    /// <summary>The kinds of cover a member may hold or change to.</summary>
    public enum ChangeCoverType
    {
        All,
        Hospital,
        Extras,
        Combined,
    }

    /// <summary>The icon a text field shows at its end, and what tapping it does.</summary>
    public enum EntryIconType
    {
        None,
        NoIcon,
        Amount,
        CardScan,
        CardTypeMasterCard,
        CardTypeVisa,
        Chevron,
        Clear,
        Close,
        ClosedEyeOfVisibility,
        Contact,
        DatePicker,
        Disabled,
        DisabledDropdownIcon,
        DropDown,
        Edit,
        Email,
        Gender,
        HidePassword,
        Info,
        MastercardLogo,
        Meerkat,
        Number,
        OpenEyeOfVisibility,
        Picker,
        PreviousFundName,
        ScanBankcard,
        ShowPassword,

        /// <summary>The same as DropDown.</summary>
        Dropdown = DropDown,
        /// <summary>A password field, which starts with its text hidden: the same as ShowPassword.</summary>
        Password = ShowPassword,
        /// <summary>A date field with its picker: the same as DatePicker.</summary>
        Calendar = DatePicker,
        /// <summary>A drop-down list, which shows its arrow: the same as DropDown.</summary>
        DropDownArrow = DropDown,
    }
}
