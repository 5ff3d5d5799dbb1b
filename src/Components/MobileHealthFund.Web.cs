/*
 * Declares the enums and the image interface shared by web components and helpers. Claim and menu
 * enum fields carry Icon attributes that name SVG assets. Menu fields also carry WebMenuItem
 * attributes with an optional route Path, so one enum value can be looked up for both its icon and
 * its link through its attributes. IconTag values become the lowercase tag on Icon attributes, and
 * ImageType classifies IImage implementations.
 */
namespace MobileHealthFund.Web.Components
{
    /// <summary>
    /// None is zero, so it is the value of an unset AccordionTheme field.
    /// </summary>
    public enum AccordionTheme
    {
        None = 0,
        Included = 1,
        Restricted = 2,
        Excluded = 3,
    }
}
namespace MobileHealthFund.Web.Components
{
    /// <summary>
    /// Primary is zero, so it is the value of an unset ButtonStyle.
    /// </summary>
    public enum ButtonStyle
    {
        Primary = 0,
        Secondary = 1,
        Feature = 2,
        FeatureAlt = 3,
        Pill = 4,
        Arrow = 5,
        IconLink = 6,
    }
}
namespace MobileHealthFund.Web.Models
{
    /// <summary>
    /// Each claim kind except Null has two Icon attributes: an untagged large icon and a small one
    /// tagged "small" through IconTag.Small. Null has only the untagged placeholder, so a lookup
    /// for the small tag on it finds no attribute.
    /// </summary>
    public enum WebClaimEffectiveType
    {
        /// <summary>
        /// The untagged attribute has a null Tag, because the one-argument Icon constructor never
        /// sets it.
        /// </summary>
        [global::MobileHealthFund.Web.Business.Attributes.Icon("display_ancillary_large")]
        [global::MobileHealthFund.Web.Business.Attributes.Icon("display_ancillary_small", global::MobileHealthFund.Web.Models.IconTag.Small)]
        Ancillary = 0,
        [global::MobileHealthFund.Web.Business.Attributes.Icon("display_medical_large")]
        [global::MobileHealthFund.Web.Business.Attributes.Icon("display_medical_small", global::MobileHealthFund.Web.Models.IconTag.Small)]
        Medical = 1,
        [global::MobileHealthFund.Web.Business.Attributes.Icon("display_hospital_large")]
        [global::MobileHealthFund.Web.Business.Attributes.Icon("display_hospital_small", global::MobileHealthFund.Web.Models.IconTag.Small)]
        Hospital = 2,
        [global::MobileHealthFund.Web.Business.Attributes.Icon("display_dental_large")]
        [global::MobileHealthFund.Web.Business.Attributes.Icon("display_dental_small", global::MobileHealthFund.Web.Models.IconTag.Small)]
        Dental = 3,
        [global::MobileHealthFund.Web.Business.Attributes.Icon("display_ambulance_large")]
        [global::MobileHealthFund.Web.Business.Attributes.Icon("display_ambulance_small", global::MobileHealthFund.Web.Models.IconTag.Small)]
        Ambulance = 4,
        /// <summary>
        /// Uses the same placeholder icon name that PersonIconHelper and the Null menu item fall
        /// back to.
        /// </summary>
        [global::MobileHealthFund.Web.Business.Attributes.Icon("placeholder")]
        Null = 5,
    }
}
namespace MobileHealthFund.Web.Helpers
{
    /// <summary>
    /// Menu entries, each with one WebMenuItem attribute and one Icon. Entries with a Path navigate
    /// to that route. Entries whose attribute has no Path, such as the contact, sign-in and legal
    /// items, get no route from the attribute.
    /// </summary>
    public enum WebMenuItemType
    {
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/membership")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_membership")]
        Membership = 0,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/membership/policy")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_policy_details")]
        MembershipPolicy = 1,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/membership/members")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_people_covered")]
        MembershipPeople = 2,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/membership/cover")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_whats_covered")]
        MembershipCover = 3,
        /// <summary>
        /// Although named as a membership item, its route is /benefits, outside the /membership
        /// prefix that the other membership entries share.
        /// </summary>
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/benefits")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_benefits")]
        MembershipBenefitLimits = 4,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/membership/contactdetails")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_contact_details")]
        MembershipContact = 5,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/membership/commsprefs")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_comms_prefs")]
        MembershipCommunicationPreferences = 6,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/membership/requestcard")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_membership_card")]
        MembershipRequestCard = 7,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/contactusweb")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_contact_us")]
        ContactUs = 8,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_email")]
        ContactEmail = 9,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_phone")]
        ContactPhone = 10,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_find_us")]
        ContactFindUs = 11,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_visit_website")]
        ContactWebsite = 12,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_facebook")]
        ContactFacebook = 13,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/news")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_news")]
        StoriesAndNews = 14,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/submitdocument")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_document")]
        SubmitDocument = 15,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/settings")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_settings")]
        Settings = 16,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/resetpassword/verification")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_forgot_password")]
        SettingsForgotPassword = 17,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/changepassword/currentpassword")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_change_password")]
        SettingsChangePassword = 18,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_touch_id")]
        SettingsFingerprint = 19,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_face_id")]
        SettingsFaceId = 20,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_reregister")]
        SettingsResetApp = 21,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_signin")]
        SignIn = 22,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_signout")]
        SignOut = 23,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/help")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_help")]
        Help = 24,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/feedback/selection")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_feedback")]
        Feedback = 25,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_legal")]
        Legal = 26,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_privacy")]
        PrivacyPolicy = 27,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_terms")]
        TermsAndConditions = 28,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_app_info")]
        AppInfo = 29,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/claims")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_claims")]
        Claims = 30,
        /// <summary>
        /// ClaimsHistory shares the /claims path with Claims, so the path alone does not tell the
        /// two items apart.
        /// </summary>
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/claims")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_claims_history")]
        ClaimsHistory = 31,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/addclaim/intro")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_claims_submit")]
        ClaimsSubmit = 32,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_providers")]
        Providers = 33,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/inbox")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_inbox")]
        Inbox = 34,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/payment/paymentintro")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_immediate_payment")]
        MakeAPayment = 35,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/Membership/contributionaccount")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_contribution")]
        ContributionAccount = 36,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/membership/benefitaccount")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_benefit")]
        BenefitAccount = 37,
        /// <summary>
        /// Reuses the menu_policy_details icon of MembershipPolicy, so both items draw the same
        /// image.
        /// </summary>
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/taxstatements")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_policy_details")]
        TaxStatements = 38,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/rebatedeclaration/details")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_rebate")]
        GovernmentRebate = 39,
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_member_perks")]
        MemberPerks = 40,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/home")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_home")]
        Home = 41,
        /// <summary>
        /// Hamburger has no Path and reuses the menu_home icon of Home.
        /// </summary>
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_home")]
        Hamburger = 42,
        [MobileHealthFund.Web.Helpers.WebMenuItem(Path="/appointments/bookanappointment")]
        [MobileHealthFund.Web.Business.Attributes.Icon("menu_bookanappointment")]
        BookAnAppointment = 43,
        /// <summary>
        /// Null has no Path and the placeholder icon, the same fallback used elsewhere.
        /// </summary>
        [MobileHealthFund.Web.Helpers.WebMenuItem]
        [MobileHealthFund.Web.Business.Attributes.Icon("placeholder")]
        Null = 44,
    }
}
namespace MobileHealthFund.Web.Helpers
{
    /// <summary>
    /// Scope a menu is built for; MainMenu is zero and so the default.
    /// </summary>
    public enum WebMenuScope
    {
        MainMenu = 0,
        TopNav = 1,
    }
}
namespace MobileHealthFund.Web.Models
{
    /// <summary>
    /// Contract for a renderable image: optional size, Alt text, ClassName, a path from GetPath and
    /// a read-only ImageType. Height and Width are nullable, so an implementation may report no
    /// size.
    /// </summary>
    public interface IImage
    {
        global::System.Nullable<int> Height
        {
            get;
            set;
        }
        global::System.Nullable<int> Width
        {
            get;
            set;
        }
        string GetPath();
        string Alt
        {
            get;
            set;
        }
        string ClassName
        {
            get;
            set;
        }
        /// <summary>
        /// Has only a getter, so callers cannot change an image's kind through this interface.
        /// </summary>
        global::MobileHealthFund.Web.Models.ImageType ImageType
        {
            get;
        }
    }
}
namespace MobileHealthFund.Web.Models
{
    /// <summary>
    /// Tags passed to Icon; the Icon constructor stores their names lowercased, so Small becomes
    /// "small" and Large becomes "large".
    /// </summary>
    public enum IconTag
    {
        Small = 0,
        Large = 1,
    }
}
namespace MobileHealthFund.Web.Models
{
    /// <summary>
    /// Undefined is zero, so it is the value of an unset ImageType; Binary and Vector tell the two
    /// kinds apart.
    /// </summary>
    public enum ImageType
    {
        Undefined = 0,
        Binary = 1,
        Vector = 2,
    }
}
