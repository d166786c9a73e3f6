/*
 * Declares a marker attribute that applies to types, constructors, methods, properties, fields,
 * events and delegates. It carries only the two public flags AllMembers and Conditional and has no
 * behaviour of its own.
 */
using System;
using System.Net.Http;
using Refit;

namespace RandomPick.RefitInternalGenerated
{
    /// <summary>
    /// ExcludeFromCodeCoverage keeps this type out of coverage reports.
    /// </summary>
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::System.AttributeUsage(AttributeTargets.Class|
        AttributeTargets.Struct|
        AttributeTargets.Enum|
        AttributeTargets.Constructor|
        AttributeTargets.Method|
        AttributeTargets.Property|
        AttributeTargets.Field|
        AttributeTargets.Event|
        AttributeTargets.Interface|
        AttributeTargets.Delegate)]
    sealed class PreserveAttribute : System.Attribute
    {
        public bool AllMembers;
        public bool Conditional; 
    }
}
