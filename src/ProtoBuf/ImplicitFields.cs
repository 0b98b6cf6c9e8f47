namespace ProtoBuf
{
    /// <summary>
    /// Specifies the method used to infer field numbers for members of a type
    /// </summary>
    public enum ImplicitFields
    {
        /// <summary>
        /// Do not implicitly infer the implementation from the type's members
        /// </summary>
        None = 0,
        /// <summary>
        /// Automatically infer a field-implementation from all the *public* members of the type
        /// </summary>
        AllPublic = 1,
        /// <summary>
        /// Automatically infer a field-implementation from all the public and non-public fields of the type
        /// </summary>
        AllFields,
    }
    
}
