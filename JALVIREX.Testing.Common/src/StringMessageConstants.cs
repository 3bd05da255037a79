/*
 * Holds the message texts that tests compare against or report, as static readonly strings.
 * Entries holding {0} or {1} are composite-format templates, so they must go through a formatting
 * call such as string.Format before they are compared or shown. Entries without placeholders are
 * compared or printed as they are.
 */
using System;

namespace JALVIREX.Testing.Common
{
    /// <summary>
    /// Because the fields are static readonly rather than const, their values are set when the type
    /// is initialized, and they cannot be used as attribute arguments or switch case labels.
    /// </summary>
    public class StringMessageConstants
    {
        public static readonly string AssertFailureDefMsg = "Property: '{0}'";
        /// <summary>
        /// Takes two arguments: {0} is the property name and {1} is the validation hint. Passing
        /// only one argument makes string.Format throw a FormatException.
        /// </summary>
        public static readonly string AssertFailureDefMsgWithHint = "Property: '{0}'; ValidationHint : '{1}'";

        public static readonly string AssertFailureExcepFoundMsg = "Exception found. Property: '{0}'";
        public static readonly string AssertFailureExptdExcepNotFoundMsg = "Expected exception not found.";

        public static readonly string InvalidInput = "Invalid input. Expecting an valid instance of type '{0}'";

        public static readonly string PropertUpdateNotSupported = "This property doesn't support update.";

        public static readonly string InputStringNotCorrectFormat = "Input string was not in a correct format.";
        /// <summary>
        /// This is the variant with the offending text quoted at {0}. InputStringNotCorrectFormat
        /// above is the fixed form without the value.
        /// </summary>
        public static readonly string SWXInputStringNotCorrectFormat = "String \"{0}\" was not recognized as a valid Number.";

        public static readonly string InputValueIsNullOrEmpty = "Failed to write null or empty value to the property.";

        public static readonly string StringDateTimeUnknownAndNotRecognized = "The string was not recognized as a valid DateTime. There is an unknown word starting at index 0.";
        public static readonly string StringDateTimeNotRecognized = "String was not recognized as a valid DateTime.";
        /// <summary>
        /// This matches StringDateTimeNotRecognized but quotes the offending text at {0}.
        /// </summary>
        public static readonly string SWXStringDateTimeNotRecognized = "String \"{0}\" was not recognized as a valid DateTime.";

        public static readonly string TheStringBooleanNotRecognized = "The string was not recognized as a valid Boolean.";
        public static readonly string StringBooleanNotRecognized = "String was not recognized as a valid Boolean.";

        public static readonly string UnknownDatatype = "Unknown datatype.";
        public static readonly string UnknownValidationHint = "Unknown validation hint.";

        public static readonly string DataTypeNotSupported = "PropertySetId is found but DataType is not supported";

        public static readonly string NoItemFoundInUpdatedFilePropResult = "Expected an item in updated file properties result. But found zero.";

        public static readonly string PropertyHasRestrictedAccess = "This Property has restricted access";

        public static readonly string CustomPropertyDatatypeNotSupported = "Data type for the custom property is not supported.";

        public static readonly string UpdateFilePropNotSupported = "Updating the file properties is not supported by the provider";

        public static readonly string PropertyWriteBackFailed = "Failed to write back property to file.";
        public static readonly string IdentifiedItemInvalidFormat = "One of the identified items was in an invalid format.";
        public static readonly string CannotWriteNullOrBlank = "Cannot write null or blank value to the target property.";

        /// <summary>
        /// {0} is filled with the file name or path that was passed in.
        /// </summary>
        public static readonly string SolidWorksInvalidDesignFile = "'{0}' is not a valid Solidworks design file.";
        public static readonly string SolidWorksFailedToOpenDocument = "'{0}' cannot be opened.";
    }
}
