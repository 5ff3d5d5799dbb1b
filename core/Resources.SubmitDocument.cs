/*
 * Adds the submit document screens' step names, validation messages and confirmation text to the
 * shared Resources class, all as get-only strings.
 */
namespace Fusion.MobileHealthFund.Core
{
    /// <summary>The texts of the submit document view models.</summary>
    public static partial class Resources
    {
        public static string DocumentTypeStep { get; } = "Document type";
        public static string DocumentFilesStep { get; } = "Files";
        public static string SubmitDocumentNoFilesMessage { get; } = "Please attach at least one document.";
        public static string DocumentReferenceRequired { get; } = "Please enter the reference for this document.";
        /// <summary>
        /// {0} takes the number returned for the submission, so "D123" gives "Your document number
        /// is D123."
        /// </summary>
        public static string DocumentSubmittedReferenceText { get; } = "Your document number is {0}.";
    }
}
