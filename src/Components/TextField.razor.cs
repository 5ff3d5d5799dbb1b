/*
 * Renders one form field whose markup depends on EntryIconType: a date picker paired with a text
 * input, a single-line input or textarea, or a select filled from SelectableItems or an enum's
 * members, plus a label, an optional icon button, helper and error text and an optional suggestion
 * list. The Value setter is the hub. Typing, picker callbacks, dropdown choices and the clear
 * button all end there, where it raises its callbacks, checks dates against MinDate and MaxDate,
 * updates IsError and ErrorText, and reapplies Mask by assigning Value again. DateValue and
 * SelectedItem both write into Value, and Value writes back into DateValue. These nested setter
 * calls stop at each setter's equality check. After the first render the component passes a
 * DotNetObjectReference to script, through which script may call UpdateDateValue, and Dispose
 * releases that reference.
 */
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using MobileHealthFund.Web.Helpers;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Components
{
    /// <summary>
    /// Implements IDisposable only to release the DotNetObjectReference created on the first
    /// render.
    /// </summary>
    public class TextField : ComponentBase, IDisposable
    {
        /// <summary>
        /// Added as a valueless attribute to every element rendered here. The literal focus-rect
        /// span markup carries the same value written inline, so a change here must be made there
        /// too.
        /// </summary>
        private const string CssScope = "b-zra78912pp";

        /// <summary>
        /// Created in OnAfterRenderAsync and handed to script. It stays null until the first render
        /// completes, which is why Dispose uses a null-conditional call.
        /// </summary>
        private DotNetObjectReference<TextField> _objRef;
        /// <summary>
        /// Each instance gets fresh GUID ids for its picker, date input, info text, label and
        /// datalist, so several TextFields on one page do not share these ids.
        /// </summary>
        private string _datePickerId = Guid.NewGuid().ToString();
        private string _dateInputId = Guid.NewGuid().ToString();
        private string _infoId = Guid.NewGuid().ToString();
        private string _labelId = Guid.NewGuid().ToString();
        private string _dataListId = Guid.NewGuid().ToString();
        private ISelectableItem _selectedItem;
        private string _value;
        private DateTime? _dateValue;

        /// <summary>
        /// Defaults to a new GUID when the parent supplies none. The label's for attribute and
        /// every moveCursorToEnd call target this id.
        /// </summary>
        [Parameter] public string Id { get; set; } = Guid.NewGuid().ToString();

        /// <summary>
        /// True only when IsError is set and there is InfoText to show. It drives the group's error
        /// class, while IsError alone still styles the input, icon and info text.
        /// </summary>
        private bool _hasError => IsError && !string.IsNullOrWhiteSpace(InfoText);

        [Parameter] public List<ISelectableItem> SelectableItems { get; set; }

        [Parameter]
        public ISelectableItem SelectedItem
        {
            get => _selectedItem;
            set
            {
                // The equality check ends re-entry. The Value setter never writes back here, so
                // choosing an option in the select updates Value but leaves SelectedItem
                // unchanged.
                if (_selectedItem == value)
                    return;

                _selectedItem = value;
                SelectedItemChanged.InvokeAsync(value);
                // Copies the item's Name into Value, which runs the full Value setter with its
                // callbacks, validation and mask. A null item sets Value to null.
                Value = _selectedItem?.Name;
            }
        }

        /// <summary>
        /// Adds an empty leading option to the SelectableItems dropdown. DisableBlankSelectableItem
        /// makes that option unselectable; BuildRenderTree shows the four resulting cases.
        /// </summary>
        [Parameter] public bool IncludeBlankSelectableItem { get; set; }
        [Parameter] public bool DisableBlankSelectableItem { get; set; }

        /// <summary>
        /// Used for the dropdown only when SelectableItems is null. Each member's ToString text
        /// serves as both option value and label.
        /// </summary>
        [Parameter] public Type EnumType { get; set; }

        /// <summary>
        /// Called by both dropdown handlers after they set Value, with the chosen option's text.
        /// EnumSelected passes blank text here even though it stores null.
        /// </summary>
        [Parameter]
        public Action<string> SelectCommand { get; set; }

        [Parameter]
        public IMvxAsyncCommand OnKeyPressCommand { get; set; }

        [Parameter]
        public Func<Task> OnKeyPressFunction { get; set; }

        [Parameter]
        public object Parameter { get; set; }

        [Parameter]
        public bool UseGlobal04ForBottomLine { get; set; }

        /// <summary>
        /// A null keyCode skips the key filter, so the actions run; otherwise only Enter and
        /// NumpadEnter get through. Both actions run when both are set: OnKeyPressFunction is
        /// awaited first, then OnKeyPressCommand is given Parameter.
        /// </summary>
        private async Task ExecuteKeyPress(string keyCode = null)
        {
            if (keyCode != null && keyCode != "Enter" && keyCode != "NumpadEnter")
            {
                return;
            }

            if (OnKeyPressFunction != null)
            {
                await OnKeyPressFunction();
            }

            if (OnKeyPressCommand != null)
            {
                await OnKeyPressCommand.ExecuteAsync(Parameter);
            }
        }

        [Parameter] public string Label { get; set; }
        /// <summary>
        /// Becomes the autocomplete attribute unless DataList has a non-blank entry. In that case
        /// the single-line and date inputs render off instead; the textarea always uses this value.
        /// </summary>
        [Parameter] public string Autocomplete { get; set; } = "on";
        [Parameter] public bool IsPayment { get; set; }
        /// <summary>
        /// When a typed date falls outside MinDate or MaxDate, this still stores it in DateValue
        /// while the error stays set.
        /// </summary>
        [Parameter] public bool SetValueOnError { get; set; }

        [Parameter]
        public string Value
        {
            get => _value;
            set
            {
                // Captured before the equality check so ProcessMask can compare the edit with the
                // text it replaced.
                string oldValue = Value;
                string newValue = value;

                if (_value == value)
                    return;

                _value = value;
                // Fires with the unmasked text first. If the mask changes it below, the nested
                // assignment fires again with the formatted text.
                ValueChanged.InvokeAsync(value);

                if (IsPayment)
                {
                    PaymentAmountChanged.InvokeAsync(value);
                }

                if (EntryIconType == EntryIconType.DatePicker)
                {
                    // Parsing is exact: a single-digit day or month fails the two-digit dd and MM
                    // patterns and takes the format-error branch. With a null provider, the '/' in
                    // the pattern matches the current culture's date separator.
                    if (DateTime.TryParseExact(_value, "dd/MM/yyyy", null, DateTimeStyles.AdjustToUniversal, out DateTime date))
                    {
                        // Bounds compare calendar dates only, so any time part on MinDate or
                        // MaxDate is ignored, and a date equal to a bound is accepted.
                        if (MaxDate != null || MinDate != null)
                        {
                            if (MaxDate != null && MaxDate.Value.Date < date.Date)
                            {
                                IsError = true;
                                ErrorText = "Date must be less than " + MaxDate.Value.ToString("dd/MM/yyyy");
                            }
                            else if (MinDate != null && date.Date < MinDate.Value.Date)
                            {
                                IsError = true;
                                ErrorText = "Date must be more than " + MinDate.Value.ToString("dd/MM/yyyy");
                            }
                            else
                            {
                                // DateValue's setter formats the date back as dd/MM/yyyy. That
                                // matches the text just parsed, so the nested Value assignment
                                // stops at its equality check.
                                DateValue = date;
                                IsError = false;
                                ErrorText = string.Empty;
                            }

                            // Runs after either bound failure. IsError and ErrorText keep the
                            // error; only DateValue and its change callback are updated.
                            if (IsError && SetValueOnError)
                            {
                                DateValue = date;
                            }
                        }
                        else
                        {
                            // With no bounds set, a parsed date clears IsError and ErrorText.
                            DateValue = date;
                            IsError = false;
                            ErrorText = string.Empty;
                        }
                    }
                    else if (!string.IsNullOrEmpty(_value))
                    {
                        // Non-empty text that fails to parse leaves DateValue holding its previous
                        // date.
                        IsError = true;
                        ErrorText = "Date format must match DD/MM/YYYY";
                    }
                }

                // Applies to every field type, so emptying the text clears any error. If DateValue
                // held a date, setting it to null writes null back through Value. An empty string
                // then ends up stored as null, and ValueChanged fires a second time.
                if (string.IsNullOrEmpty(_value))
                {
                    IsError = false;
                    ErrorText = string.Empty;
                    DateValue = null;
                }

                // Raised on every accepted change, whether or not IsError actually changed.
                IsErrorChanged.InvokeAsync(IsError);

                // Masking uses the incoming text, not _value. For mask "####-####", typing the
                // eighth digit of "12345678" yields "1234-5678", which is assigned before
                // returning. In that nested call the stripped old and new texts match, so
                // ProcessMask returns the text unchanged and the recursion ends.
                if (Mask != null && Mask.Length > 0 &&
                    newValue?.Length > 0)
                {
                    string processed = ProcessMask(newValue, oldValue, Mask);
                    if (processed != newValue)
                    {
                        newValue = processed;
                        Value = newValue;
                        return;
                    }
                }
            }
        }

        [Parameter]
        public DateTime? DateValue
        {
            get => _dateValue;
            set
            {
                if (_dateValue == value)
                    return;

                _dateValue = value;
                DateValueChanged.InvokeAsync(value);
                // Writes the date back through Value as dd/MM/yyyy text, so the Value setter's
                // checks and mask run too. A null date becomes a null Value.
                Value = _dateValue?.ToString("dd/MM/yyyy");
            }
        }

        /// <summary>
        /// ISO form used for the picker's value attribute. UpdateDateValue parses the same pattern
        /// coming back from script.
        /// </summary>
        public string DateValueFormatted => DateValue?.ToString("yyyy-MM-dd");

        [Parameter]
        public DateTime? MaxDate { get; set; }
        [Parameter]
        public DateTime? MinDate { get; set; }

        [Parameter] public string InfoText { get; set; }
        [Parameter] public string StaticInfoText { get; set; }
        [Parameter] public string ErrorText { get; set; }
        [Parameter] public string AdditionalErrorText { get; set; }
        /// <summary>
        /// Also assigned by the Value setter when date checks run or the text is emptied, and
        /// reported through IsErrorChanged.
        /// </summary>
        [Parameter] public bool IsError { get; set; }
        [Parameter] public bool IsSuccess { get; set; }
        /// <summary>
        /// Each '#' is one character slot, and every other character marks a separator position;
        /// see ProcessMask.
        /// </summary>
        [Parameter] public string Mask { get; set; }
        /// <summary>
        /// Selects the markup branch, button icon, alt text and input type. ButtonClicked toggles
        /// it between ShowPassword and HidePassword.
        /// </summary>
        [Parameter] public EntryIconType EntryIconType { get; set; }
        [Parameter] public EventCallback<bool> IsErrorChanged { get; set; }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }
        [Parameter] public EventCallback<ISelectableItem> SelectedItemChanged { get; set; }
        [Parameter] public EventCallback<string> PaymentAmountChanged { get; set; }
        [Parameter] public EventCallback<DateTime?> DateValueChanged { get; set; }
        [Parameter] public bool FocusFirst { get; set; }
        [Parameter] public bool ReadOnly { get; set; }
        [Parameter] public bool Multiline { get; set; }
        [Parameter] public IList<string> DataList { get; set; }

        /// <summary>
        /// A DataList holding only null or blank entries counts as empty, so no datalist is
        /// rendered and autocomplete is left as given.
        /// </summary>
        private bool _hasDataListValues => DataList != null && DataList.Any(i => !string.IsNullOrWhiteSpace(i));

        [Inject]
        public AssetHelper AssetHelper { get; set; }
        [Inject]
        private IJSRuntime JS { get; set; }

        /// <summary>
        /// The script setup runs once, on the first render, when the rendered elements exist in the
        /// page.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (firstRender)
            {
                _objRef = DotNetObjectReference.Create(this);
                await JS.InvokeVoidAsync("initialiseDatePicker", _objRef, _datePickerId);
            }

            await base.OnAfterRenderAsync(firstRender);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Shared by the date and single-line inputs and appended to the textarea's own
            // classes. The error class here follows IsError alone, unlike the group's class.
            string inputClass = (FocusFirst ? "focus-first" : "") + " " +
                                (IsPayment ? "text-field-payment font-amount-dollar" : "text-field font-body-medium") + " " +
                                (IsError ? " error" : "") + " | u-focus-keyboard--focus-rect";
            // Points at the info span only when InfoText will be rendered; otherwise the attribute
            // is empty.
            string describedBy = !string.IsNullOrWhiteSpace(InfoText) ? _infoId : "";

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "form__field-group text-field-group " + (_hasError ? "error" : IsSuccess ? "success" : ""));
            builder.AddAttribute(2, CssScope);

            // The picker element and a separate text input share Value. The input binds onchange,
            // so typed dates are checked when the browser raises change, not on each keystroke.
            if (EntryIconType == EntryIconType.DatePicker)
            {
                builder.OpenElement(3, "duet-date-picker");
                builder.AddAttribute(4, "id", _datePickerId);
                builder.AddAttribute(5, "identifier", _dateInputId);
                builder.AddAttribute(6, ":localization.prop", "localisation_au");
                // Without MaxDate or MinDate the picker falls back to one year after today and a
                // fixed earliest date. These fallbacks limit the picker only; the Value setter
                // checks typed dates against the parameters alone.
                builder.AddAttribute(7, "max", MaxDate?.ToString("yyyy-MM-dd") ?? DateTime.Today.AddYears(1).ToString("yyyy-MM-dd"));
                builder.AddAttribute(8, "min", MinDate?.ToString("yyyy-MM-dd") ?? "1900-01-01");
                builder.AddAttribute(9, "aria-labelledby", _labelId);
                builder.AddAttribute(10, "value", DateValueFormatted);
                builder.AddAttribute(11, CssScope);
                builder.CloseElement();
                builder.AddMarkupContent(12, "\n        ");

                builder.OpenElement(13, "input");
                builder.AddAttribute(14, "id", Id);
                builder.AddAttribute(15, "class", inputClass);
                builder.AddAttribute(16, "placeholder", " ");
                builder.AddAttribute(17, "autocomplete", _hasDataListValues ? "off" : Autocomplete);
                builder.AddAttribute(18, "type", InputType);
                builder.AddAttribute(19, "aria-describedby", describedBy);
                builder.AddAttribute(20, "aria-labelledby", _labelId);
                builder.AddAttribute(21, "list", _hasDataListValues ? _dataListId : "");
                builder.AddAttribute(22, "value", BindConverter.FormatValue(Value));
                builder.AddAttribute(23, "onchange", EventCallback.Factory.CreateBinder(this, newValue => Value = newValue, Value));
                // Tells the renderer that the bound event updates the value attribute, which keeps
                // the element's text in step with Value.
                builder.SetUpdatesAttributeName("value");
                builder.AddAttribute(24, CssScope);
                builder.CloseElement();
            }
            else if (EntryIconType != EntryIconType.DropDown)
            {
                // Both the textarea and the single-line input bind oninput, so every keystroke
                // passes through the Value setter and its mask. Only the single-line input gets
                // readonly, keypress handling and the datalist link.
                if (Multiline)
                {
                    builder.OpenElement(25, "textarea");
                    builder.AddAttribute(26, "id", Id);
                    builder.AddAttribute(27, "class", "font-title-3 text-field " + inputClass);
                    builder.AddAttribute(28, "placeholder", " ");
                    builder.AddAttribute(29, "autocomplete", Autocomplete);
                    builder.AddAttribute(30, "type", InputType);
                    builder.AddAttribute(31, "aria-describedby", describedBy);
                    builder.AddAttribute(32, "aria-labelledby", _labelId);
                    builder.AddAttribute(33, "value", BindConverter.FormatValue(Value));
                    builder.AddAttribute(34, "oninput", EventCallback.Factory.CreateBinder(this, newValue => Value = newValue, Value));
                    builder.SetUpdatesAttributeName("value");
                    builder.AddAttribute(35, CssScope);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(36, "input");
                    builder.AddAttribute(37, "id", Id);
                    builder.AddAttribute(38, "class", inputClass);
                    builder.AddAttribute(39, "placeholder", (IsPayment ? "$0" : "") + " ");
                    builder.AddAttribute(40, "autocomplete", _hasDataListValues ? "off" : Autocomplete);
                    builder.AddAttribute(41, "type", InputType);
                    builder.AddAttribute(42, "aria-describedby", describedBy);
                    builder.AddAttribute(43, "aria-labelledby", _labelId);
                    builder.AddAttribute(44, "readonly", ReadOnly);
                    // Passes the physical key code, so ExecuteKeyPress acts only on Enter or
                    // NumpadEnter.
                    builder.AddAttribute(45, "onkeypress", EventCallback.Factory.Create<KeyboardEventArgs>(this, args => ExecuteKeyPress(args.Code)));
                    builder.AddAttribute(46, "list", _hasDataListValues ? _dataListId : "");
                    builder.AddAttribute(47, "value", BindConverter.FormatValue(Value));
                    builder.AddAttribute(48, "oninput", EventCallback.Factory.CreateBinder(this, newValue => Value = newValue, Value));
                    builder.SetUpdatesAttributeName("value");
                    builder.AddAttribute(49, CssScope);
                    builder.CloseElement();
                }
            }

            // SelectableItems wins when both it and EnumType are set. With neither, a DropDown
            // field renders no control at all.
            if (EntryIconType == EntryIconType.DropDown && SelectableItems != null)
            {
                // Matching compares each item's Name with Value; for Value "B" among A, B and C
                // the index is 1. With no match, the first item is marked selected unless a blank
                // option is included, where -1 leaves all items unselected. Value itself is not
                // changed.
                ISelectableItem currentItem = SelectableItems.FirstOrDefault(i => i.Name == Value);
                int selectedIndex = currentItem == null
                    ? (IncludeBlankSelectableItem ? -1 : 0)
                    : SelectableItems.IndexOf(currentItem);

                builder.OpenElement(50, "select");
                builder.AddAttribute(51, "class", (FocusFirst ? "focus-first" : "") + " item-selector font-body-medium | u-focus-keyboard--focus-rect bottom-line " + (UseGlobal04ForBottomLine ? "bottom-line-global-color-04" : ""));
                builder.AddAttribute(52, "aria-labelledby", _labelId);
                builder.AddAttribute(53, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, ItemSelected));
                builder.AddAttribute(54, CssScope);

                // With Value blank, the blank option is selected, and also disabled if
                // DisableBlankSelectableItem is set. With a value present, it is rendered
                // unselected, disabled or not.
                if (IncludeBlankSelectableItem)
                {
                    if (string.IsNullOrWhiteSpace(Value))
                    {
                        if (DisableBlankSelectableItem)
                        {
                            builder.OpenElement(55, "option");
                            builder.AddAttribute(56, "disabled");
                            builder.AddAttribute(57, "selected");
                            builder.AddAttribute(58, "value");
                            builder.AddAttribute(59, CssScope);
                            builder.CloseElement();
                        }
                        else
                        {
                            builder.OpenElement(60, "option");
                            builder.AddAttribute(61, "selected");
                            builder.AddAttribute(62, "value");
                            builder.AddAttribute(63, CssScope);
                            builder.CloseElement();
                        }
                    }
                    else if (DisableBlankSelectableItem)
                    {
                        builder.OpenElement(64, "option");
                        builder.AddAttribute(65, "disabled");
                        builder.AddAttribute(66, "value");
                        builder.AddAttribute(67, CssScope);
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(68, "option");
                        builder.AddAttribute(69, "value");
                        builder.AddAttribute(70, CssScope);
                        builder.CloseElement();
                    }
                }

                // At most one item carries selected, since only the index computed above is
                // compared.
                for (int index = 0; index < SelectableItems.Count; index++)
                {
                    string name = SelectableItems[index].Name;

                    if (index == selectedIndex)
                    {
                        builder.OpenElement(71, "option");
                        builder.AddAttribute(72, "value", name);
                        builder.AddAttribute(73, "selected");
                        builder.AddAttribute(74, CssScope);
                        builder.AddContent(75, name);
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(76, "option");
                        builder.AddAttribute(77, "value", name);
                        builder.AddAttribute(78, CssScope);
                        builder.AddContent(79, name);
                        builder.CloseElement();
                    }
                }

                builder.CloseElement();
            }
            else if (EntryIconType == EntryIconType.DropDown && EnumType != null)
            {
                // Options show member names, and the one whose ToString text equals Value is
                // marked selected.
                Array enumValues = Enum.GetValues(EnumType);

                builder.OpenElement(80, "select");
                builder.AddAttribute(81, "class", (FocusFirst ? "focus-first" : "") + " item-selector font-body-medium | u-focus-keyboard--focus-rect bottom-line");
                builder.AddAttribute(82, "aria-labelledby", _labelId);
                builder.AddAttribute(83, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, EnumSelected));
                builder.AddAttribute(84, CssScope);

                // The disabled placeholder option appears only while Value is blank. Once a member
                // is chosen, no blank option is rendered.
                if (string.IsNullOrWhiteSpace(Value))
                {
                    builder.OpenElement(85, "option");
                    builder.AddAttribute(86, "disabled");
                    builder.AddAttribute(87, "selected");
                    builder.AddAttribute(88, "value");
                    builder.AddAttribute(89, CssScope);
                    builder.CloseElement();
                }

                foreach (object enumValue in enumValues)
                {
                    string text = enumValue.ToString();

                    if (text == Value)
                    {
                        builder.OpenElement(90, "option");
                        builder.AddAttribute(91, "value", text);
                        builder.AddAttribute(92, "selected");
                        builder.AddAttribute(93, CssScope);
                        builder.AddContent(94, text);
                        builder.CloseElement();
                    }
                    else
                    {
                        builder.OpenElement(95, "option");
                        builder.AddAttribute(96, "value", text);
                        builder.AddAttribute(97, CssScope);
                        builder.AddContent(98, text);
                        builder.CloseElement();
                    }
                }

                builder.CloseElement();
            }

            builder.AddMarkupContent(99, "<span class=\"u-focus-rect\" b-zra78912pp></span>\n\n    ");

            // Every control's aria-labelledby refers to this label's id. Its for attribute targets
            // Id, which only the input or textarea carries.
            builder.OpenElement(100, "label");
            builder.AddAttribute(101, "id", _labelId);
            builder.AddAttribute(102, "for", Id);
            builder.AddAttribute(103, "class", "font-body-medium text-field-label");
            builder.AddAttribute(104, CssScope);
            builder.AddContent(105, Label);
            builder.CloseElement();

            // The icon button appears for every type except None and DropDown, including card
            // types whose clicks ButtonClicked ignores.
            if (EntryIconType != EntryIconType.None && EntryIconType != EntryIconType.DropDown)
            {
                builder.OpenElement(106, "button");
                builder.AddAttribute(107, "type", "button");
                builder.AddAttribute(108, "class", "text-field-button u-focus-keyboard--button");
                builder.AddAttribute(109, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ButtonClicked));
                builder.AddAttribute(110, "alt", AltText);
                builder.AddAttribute(111, "aria-label", AltText);
                builder.AddAttribute(112, CssScope);
                builder.OpenComponent<SvgImage>(113);
                builder.AddAttribute(114, "Id", EntryImageId);
                builder.AddAttribute(115, "Alt", "");
                builder.AddAttribute(116, "Width", (int?)24);
                builder.AddAttribute(117, "Height", (int?)24);
                // The icon switches to its error style on IsError alone, independent of InfoText.
                builder.AddAttribute(118, "ClassName", IsError ? "icon-error" : "icon-input");
                builder.CloseComponent();
                builder.CloseElement();
            }

            // InfoText takes error styling when IsError is set. ErrorText below is rendered
            // separately, so a field can show both.
            if (!string.IsNullOrWhiteSpace(InfoText))
            {
                builder.OpenElement(119, "span");
                builder.AddAttribute(120, "class", "font-subheadline " + (IsError ? "error-text" : "info-text"));
                builder.AddAttribute(121, "id", _infoId);
                builder.AddAttribute(122, CssScope);
                builder.AddContent(123, InfoText);
                builder.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(StaticInfoText))
            {
                builder.OpenElement(124, "span");
                builder.AddAttribute(125, "class", "font-subheadline info-text");
                builder.AddAttribute(126, "id", _infoId);
                builder.AddAttribute(127, CssScope);
                builder.AddContent(128, StaticInfoText);
                builder.CloseElement();
            }

            // Filled by the Value setter's date checks as well as by the parent. Payment fields
            // style it with payment-error.
            if (!string.IsNullOrWhiteSpace(ErrorText))
            {
                builder.OpenElement(129, "span");
                builder.AddAttribute(130, "class", "font-subheadline " + (IsPayment ? "payment-error" : "error-text"));
                builder.AddAttribute(131, "id", _infoId);
                builder.AddAttribute(132, CssScope);
                builder.AddContent(133, ErrorText);
                builder.CloseElement();
            }

            if (!string.IsNullOrWhiteSpace(AdditionalErrorText))
            {
                builder.OpenElement(134, "span");
                builder.AddAttribute(135, "class", "font-subheadline error-text");
                builder.AddAttribute(136, "id", _infoId);
                builder.AddAttribute(137, CssScope);
                builder.AddContent(138, AdditionalErrorText);
                builder.CloseElement();
            }

            // Suggestions are written as option text. Once one entry is non-blank, the blank
            // entries are rendered as well.
            if (_hasDataListValues)
            {
                builder.OpenElement(139, "datalist");
                builder.AddAttribute(140, "id", _dataListId);
                builder.AddAttribute(141, CssScope);

                foreach (string suggestion in DataList)
                {
                    builder.OpenElement(142, "option");
                    builder.AddAttribute(143, CssScope);
                    builder.AddContent(144, suggestion);
                    builder.CloseElement();
                }

                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Callable from script through a DotNetObjectReference such as _objRef. Text not in
        /// yyyy-MM-dd form is ignored. A parsed date is stored through Value as dd/MM/yyyy, so the
        /// setter's date checks run. StateHasChanged is needed because a call from script does not
        /// re-render the component by itself. The cursor is then moved to the end of the input.
        /// </summary>
        [JSInvokable]
        public async Task UpdateDateValue(string dateValue)
        {
            if (DateTime.TryParseExact(
                        dateValue,
                        "yyyy-MM-dd",
                        null,
                        DateTimeStyles.AdjustToUniversal,
                        out DateTime result))
            {
                Value = result.ToString("dd/MM/yyyy");
                StateHasChanged();
                await JS.InvokeVoidAsync("moveCursorToEnd", Id);
            }
        }

        /// <summary>
        /// Icon id passed to SvgImage; types without an entry give an empty string.
        /// </summary>
        private string EntryImageId
        {
            get
            {
                return EntryIconType switch
                {
                    EntryIconType.DatePicker => "ui_reveal_date_picker",
                    EntryIconType.ShowPassword => "ui_password_hidden",
                    EntryIconType.HidePassword => "ui_password_visible",
                    EntryIconType.DropDown => "ui_reveal_arrow_down",
                    EntryIconType.CardTypeVisa => "visa",
                    EntryIconType.CardTypeMasterCard => "mastercard",
                    EntryIconType.CardScan => "ui_scan_bank_card",
                    EntryIconType.Clear => "ui_clear",
                    _ => string.Empty,
                };
            }
        }

        /// <summary>
        /// ShowPassword is the state with the text hidden: it renders a password input with the
        /// ui_password_hidden icon. A click swaps to HidePassword, which shows plain text.
        /// </summary>
        private string InputType
        {
            get
            {
                return EntryIconType == EntryIconType.ShowPassword ? "password" : "text";
            }
        }

        /// <summary>
        /// Accessible name for the icon button. The Clear text is formatted with Label, while card
        /// and scan types get an empty name.
        /// </summary>
        private string AltText
        {
            get
            {
                return EntryIconType switch
                {
                    EntryIconType.DatePicker => Resources.ShowDatePicker,
                    EntryIconType.ShowPassword => Resources.ShowPassword,
                    EntryIconType.HidePassword => Resources.HidePassword,
                    EntryIconType.Clear => string.Format(Resources.ClearItem, Label),
                    _ => string.Empty
                };
            }
        }

        /// <summary>
        /// The password toggles and Clear call moveCursorToEnd with Id after changing state. Clear
        /// goes through the Value setter, so it also resets errors and DateValue. The date type
        /// opens the picker by its id, and any other type does nothing.
        /// </summary>
        private async Task ButtonClicked()
        {
            if (EntryIconType == EntryIconType.ShowPassword)
            {
                EntryIconType = EntryIconType.HidePassword;
                await JS.InvokeVoidAsync("moveCursorToEnd", Id);
            }
            else if (EntryIconType == EntryIconType.HidePassword)
            {
                EntryIconType = EntryIconType.ShowPassword;
                await JS.InvokeVoidAsync("moveCursorToEnd", Id);
            }
            else if (EntryIconType == EntryIconType.Clear)
            {
                Value = string.Empty;
                await JS.InvokeVoidAsync("moveCursorToEnd", Id);
            }
            else if (EntryIconType == EntryIconType.DatePicker)
            {
                await JS.InvokeVoidAsync("openDatePicker", _datePickerId);
            }
        }

        /// <summary>
        /// Stores the chosen option's text as Value, then calls SelectCommand with it. SelectedItem
        /// is not updated.
        /// </summary>
        private void ItemSelected(ChangeEventArgs e)
        {
            string item = e.Value.ToString();
            Value = item;
            SelectCommand?.Invoke(item);
        }

        /// <summary>
        /// Blank or missing option text is stored as null rather than an empty string, while
        /// SelectCommand still receives the raw text.
        /// </summary>
        private void EnumSelected(ChangeEventArgs e)
        {
            string item = e.Value?.ToString();

            if (string.IsNullOrWhiteSpace(item))
            {
                Value = null;
            }
            else
            {
                Value = item;
            }

            SelectCommand?.Invoke(item);
        }

        public void Dispose()
        {
            _objRef?.Dispose();
        }

        /// <summary>
        /// Returns the text to store: newText as given, oldText to reject the edit, or the stripped
        /// text with separators reinserted. Only the last non-'#' character in the mask becomes the
        /// separator, and every recorded position is filled with it.
        /// </summary>
        private string ProcessMask(string newText, string oldText, string mask)
        {
            IList<int> separatorPositions = new List<int>();
            char separator = ' ';

            for (int i = 0; i < mask.Length; i++)
            {
                if (mask[i] != '#')
                {
                    separatorPositions.Add(i);
                    separator = mask[i];
                }
            }

            // Length of the mask without its separator; for "####-####" this is 8.
            var maskLength = mask.Replace(separator.ToString(), "").Length;
            var newTextNoMask = newText.Replace(separator.ToString(), "");
            var oldTextNoMask = oldText?.Replace(separator.ToString(), "") ?? "";

            // An edit that only added or removed separators is kept as typed, so the user can
            // delete a separator without it being put back.
            if (newTextNoMask == oldTextNoMask)
            {
                return newText;
            }

            // Too many characters: returning oldText makes the Value setter restore the previous
            // text.
            if (newTextNoMask.Length > maskLength)
            {
                return oldText;
            }

            // At full length, separators go in at each mask position in ascending order. Each
            // insert shifts the text so the later positions line up with the mask.
            if (newTextNoMask.Length == maskLength)
            {
                string processed = newTextNoMask;
                foreach (int position in separatorPositions)
                {
                    if (position < processed.Length)
                    {
                        processed = processed.Insert(position, separator.ToString());
                    }
                    else if (position == processed.Length)
                    {
                        processed += separator.ToString();
                    }
                }

                return processed;
            }
            else
            {
                string processed = newTextNoMask;
                foreach (int position in separatorPositions)
                {
                    // A position's index in the list equals the number of separators before it, so
                    // strippedPosition is where that separator falls in the stripped text. For
                    // "##/##/####", positions 2 and 5 map to 2 and 4.
                    int strippedPosition = position - separatorPositions.IndexOf(position);

                    // Matches only when one added character reaches a separator boundary. For
                    // "##/##/####" with old "12/3" and new "12/34", the stripped text "1234"
                    // matches at 4. Separators are then inserted at 2 and appended at 5, giving
                    // "12/34/".
                    if (processed.Length == strippedPosition &&
                        oldTextNoMask.Length == strippedPosition - 1)
                    {
                        foreach (int insertPosition in separatorPositions)
                        {
                            if (insertPosition < processed.Length)
                            {
                                processed = processed.Insert(insertPosition, separator.ToString());
                            }
                            else if (insertPosition == processed.Length)
                            {
                                processed += separator.ToString();
                            }
                        }

                        return processed;
                    }
                }

                // Any other partial edit, such as a deletion or several characters pasted at once,
                // is returned as typed without reformatting.
                return newText;
            }
        }
    }
}
