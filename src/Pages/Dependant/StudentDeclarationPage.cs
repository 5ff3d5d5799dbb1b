/*
 * Renders the student declaration form: a markdown heading, a description, the read-only student
 * name and year, editable fields for the year study concludes, the study period and the
 * institution, and one or two declaration checkboxes. The view model's flags are read again on
 * each render to decide which of these appear. Each editable field and checkbox writes its new
 * value straight into the matching view model property, and the control reads that property back
 * on the next render. Error texts from the view model are shown beside the field they belong to.
 * Submitting runs SubmitCommand through BaseContentPage's next button.
 */
using System;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MobileHealthFund.Web.Components;
using Fusion.MobileHealthFund.Core;
using Fusion.MobileHealthFund.Core.Models;
using Fusion.MobileHealthFund.Core.ViewModels.Dependant;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MobileHealthFund.Web.Pages.Dependant;

[Route("/dependant/StudentDeclaration")]
public class StudentDeclarationPage : ViewModelComponent<StudentDeclarationViewModel>
{
    /// <summary>
    /// Holds a new GUID string, created when the page instance is constructed.
    /// </summary>
    public string UniqueId = System.Guid.NewGuid().ToString();

    /// <summary>
    /// Wraps each period string in a SelectableItem whose Name is that string, so a list of "A" and
    /// "B" gives two items named "A" and "B". The type argument on ToList produces a
    /// List&lt;ISelectableItem&gt;, because a List&lt;SelectableItem&gt; cannot stand in for one.
    /// If ViewModel or StudyPeriodsList is null, the chain short-circuits to null. Being
    /// expression-bodied, the property builds a new list on every read.
    /// </summary>
    private List<ISelectableItem> StudyPeriods => ViewModel?.StudyPeriodsList?.Select(i => new SelectableItem { Name = i })?.ToList<ISelectableItem>();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<BaseContentPage>(0);
        builder.AddAttribute(1, "ViewModel", ViewModel);
        builder.AddAttribute(2, "UpdateFunction", new Func<Task>(NextClicked));
        builder.AddAttribute(3, "NextBtnText", Resources.SubmitDeclaration);
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenElement(5, "div");
            content.AddAttribute(6, "class", "content-card__content-container-margin-top content-card__content-container-margin-bottom");
            content.AddAttribute(7, "b-x9i9pzl3qs");

            content.OpenElement(8, "h3");
            content.AddAttribute(9, "class", "font-title-3");
            content.AddAttribute(10, "b-x9i9pzl3qs");
            content.OpenComponent<MarkdownLabel>(11);
            // The heading is rendered as markdown by MarkdownLabel. The description below is added
            // as plain text content, which Blazor encodes rather than treating as markup.
            content.AddAttribute(12, "Markdown", ViewModel.Heading);
            content.CloseComponent();
            content.CloseElement();
            content.AddMarkupContent(13, "\n        ");

            content.OpenElement(14, "p");
            content.AddAttribute(15, "class", "font-body");
            content.AddAttribute(16, "b-x9i9pzl3qs");
            content.AddContent(17, ViewModel.Description);
            content.CloseElement();
            content.AddMarkupContent(18, "\n\n        ");

            content.OpenComponent<TextField>(19);
            content.AddAttribute(20, "Label", Resources.StudentName);
            content.AddAttribute(21, "Value", ViewModel.StudentName);
            content.AddAttribute(22, "ReadOnly", true);
            content.CloseComponent();

            // When the year study concludes is also captured, the read-only Year is labelled as
            // the commencement year; otherwise it is labelled as the year of study.
            var yearLabel = ViewModel.CaptureYearOfStudyConcludes ? Resources.YearStudyCommences : Resources.YearOfStudy;
            content.OpenComponent<TextField>(23);
            content.AddAttribute(24, "Label", yearLabel);
            content.AddAttribute(25, "Value", ViewModel.Year);
            content.AddAttribute(26, "ReadOnly", true);
            content.CloseComponent();

            if (ViewModel.CaptureYearOfStudyConcludes)
            {
                content.OpenComponent<TextField>(27);
                content.AddAttribute(28, "Label", Resources.YearStudyConcludes);
                content.AddAttribute(29, "ErrorText", ViewModel.YearConcludesErrorText);
                content.AddAttribute(30, "Value", ViewModel.YearConcludes);
                // This is manual two-way binding: Value shows ViewModel.YearConcludes and
                // ValueChanged stores the edited string back, so the view model property is the
                // only copy of the input.
                content.AddAttribute(31, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.YearConcludes = value; }));
                content.CloseComponent();
            }

            // The && short-circuits, so StudyPeriodsList.Count is read only when
            // CaptureStudentStudyPeriod is true. An empty list hides the dropdown even when the
            // flag is set.
            if (ViewModel.CaptureStudentStudyPeriod && ViewModel.StudyPeriodsList.Count > 0)
            {
                content.OpenComponent<TextField>(32);
                content.AddAttribute(33, "Label", Resources.PeriodOfStudy);
                // The options are rebuilt from StudyPeriods on this render, while the chosen
                // period is held as a plain string in SelectedStudyPeriod.
                content.AddAttribute(34, "SelectableItems", StudyPeriods);
                content.AddAttribute(35, "EntryIconType", EntryIconType.Dropdown);
                content.AddAttribute(36, "Value", ViewModel.SelectedStudyPeriod);
                content.AddAttribute(37, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.SelectedStudyPeriod = value; }));
                content.CloseComponent();
            }

            // The institution field is always shown. Unlike the year fields, it also carries fixed
            // info text from resources.
            content.OpenComponent<TextField>(38);
            content.AddAttribute(39, "Label", Resources.SchoolInstitution);
            content.AddAttribute(40, "ErrorText", ViewModel.InstitutionNameErrorText);
            content.AddAttribute(41, "InfoText", Resources.SchoolInstitutionInfo);
            content.AddAttribute(42, "Value", ViewModel.InstitutionName);
            content.AddAttribute(43, "ValueChanged", EventCallback.Factory.Create<string>(this, value => { ViewModel.InstitutionName = value; }));
            content.CloseComponent();

            // The full-time checkbox and its error message share one span and appear only under
            // this flag. Hiding them does not change HasAcceptedStudentFullTime in the view model.
            if (ViewModel.ShowFullTimeDeclaration)
            {
                content.OpenElement(44, "span");
                content.AddAttribute(45, "class", "checkbox-container");
                content.AddAttribute(46, "b-x9i9pzl3qs");
                content.OpenComponent<CheckBoxItem>(47);
                content.AddAttribute(48, "IsChecked", ViewModel.HasAcceptedStudentFullTime);
                content.AddAttribute(49, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, HasAcceptedStudentFullTimeChangedHandler));
                content.AddAttribute(50, "ChildContent", (RenderFragment)(checkBoxContent =>
                {
                    checkBoxContent.OpenElement(51, "span");
                    checkBoxContent.AddAttribute(52, "class", "font-subheadline");
                    checkBoxContent.AddAttribute(53, "b-x9i9pzl3qs");
                    checkBoxContent.AddContent(54, Resources.ThisPersonIsStudyingFullTime);
                    checkBoxContent.CloseElement();
                }));
                content.CloseComponent();

                if (!string.IsNullOrEmpty(ViewModel.HasAcceptedStudentFullTimeErrorText))
                {
                    content.OpenElement(55, "span");
                    content.AddAttribute(56, "class", "font-subheadline error");
                    content.AddAttribute(57, "b-x9i9pzl3qs");
                    content.AddContent(58, ViewModel.HasAcceptedStudentFullTimeErrorText);
                    content.CloseElement();
                }

                content.CloseElement();
            }

            // The final declaration checkbox is always rendered, inside a div rather than a span.
            // Its error appears below it only when HasAcceptedErrorText is non-empty.
            content.OpenElement(59, "div");
            content.AddAttribute(60, "class", "checkbox-container");
            content.AddAttribute(61, "b-x9i9pzl3qs");
            content.OpenComponent<CheckBoxItem>(62);
            content.AddAttribute(63, "IsChecked", ViewModel.HasAccepted);
            content.AddAttribute(64, "IsCheckedChanged", EventCallback.Factory.Create<bool>(this, HasAcceptedChangedHandler));
            content.AddAttribute(65, "ChildContent", (RenderFragment)(checkBoxContent =>
            {
                checkBoxContent.OpenElement(66, "span");
                checkBoxContent.AddAttribute(67, "class", "font-subheadline");
                checkBoxContent.AddAttribute(68, "b-x9i9pzl3qs");
                checkBoxContent.AddContent(69, Resources.IDeclareTheAboveInformationIsCorrect);
                checkBoxContent.CloseElement();
            }));
            content.CloseComponent();

            if (!string.IsNullOrEmpty(ViewModel.HasAcceptedErrorText))
            {
                content.OpenElement(70, "span");
                content.AddAttribute(71, "class", "font-subheadline error");
                content.AddAttribute(72, "b-x9i9pzl3qs");
                content.AddContent(73, ViewModel.HasAcceptedErrorText);
                content.CloseElement();
            }

            // The first CloseElement ends the declaration checkbox div, and the second ends the
            // outer container div opened at the top of the content.
            content.CloseElement();
            content.CloseElement();
        }));
        builder.CloseComponent();
    }
    
    /// <summary>
    /// Stores the full-time checkbox state, which the checkbox shows again on the next render.
    /// </summary>
    private void HasAcceptedStudentFullTimeChangedHandler(bool e)
    {
        ViewModel.HasAcceptedStudentFullTime = e;
    }

    private void HasAcceptedChangedHandler(bool e)
    {
        ViewModel.HasAccepted = e;
    }

    /// <summary>
    /// Passed to BaseContentPage as UpdateFunction, paired with the SubmitDeclaration button text.
    /// The page makes no checks of its own before running SubmitCommand.
    /// </summary>
    private async Task NextClicked() => await ViewModel.SubmitCommand.ExecuteAsync();
}
