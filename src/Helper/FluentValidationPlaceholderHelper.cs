namespace Clarity.Framework.Helper
{
    /// <summary>
    /// Placeholder tokens substituted into FluentValidation messages; the text must match the token
    /// names exactly, braces included, or the token shows literally in the message.
    /// </summary>
    public static class FluentValidationPlaceholderHelper
    {
        /// <summary>
        /// {PropertyName}
        /// </summary>
        public const string PropertyName = "{PropertyName}";

        /// <summary>
        /// {PropertyValue}
        /// </summary>
        public const string PropertyValue = "{PropertyValue}";

        /// <summary>
        /// {ComparisonValue}
        /// </summary>
        public const string ComparisonValue = "{ComparisonValue}";

        /// <summary>
        /// {MinLength}
        /// </summary>
        public const string MinLength = "{MinLength}";

        /// <summary>
        /// {MaxLength}
        /// </summary>
        public const string MaxLength = "{MaxLength}";

        /// <summary>
        /// {TotalLength}
        /// </summary>
        public const string TotalLength = "{TotalLength}";

        /// <summary>
        /// {Min}
        /// </summary>
        public const string Min = "{Min}";

        /// <summary>
        /// {Max}
        /// </summary>
        public const string Max = "{Max}";

        /// <summary>
        /// {CollectionIndex}
        /// </summary>
        public const string CollectionIndex = "{CollectionIndex}";
    }
}
