namespace Company.Language4
{
	#region Enumerations
	/// <summary>
	/// Represents an access modifier.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum AccessModifier
 	{
		/// <summary>
		/// Specifies public access.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.AccessModifier/Public.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Public = 0,
		/// <summary>
		/// Specifies assembly access.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.AccessModifier/Assembly.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Assembly = 1,
		/// <summary>
		/// Specifies private access.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.AccessModifier/Private.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Private = 2,
		/// <summary>
		/// Specifies family access.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.AccessModifier/Family.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Family = 3,
		/// <summary>
		/// Specifies family-or-assembly access.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.AccessModifier/FamilyOrAssembly.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		FamilyOrAssembly = 4,
		/// <summary>
		/// Specifies family-and-assembly access.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.AccessModifier/FamilyAndAssembly.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		FamilyAndAssembly = 5,
	}

	/// <summary>
	/// Represents an inheritance modifier.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum InheritanceModifier
 	{
		/// <summary>
		/// No inheritance modifier specified.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.InheritanceModifier/None.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		None = 0,
		/// <summary>
		/// Specifies an abstract item.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.InheritanceModifier/Abstract.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Abstract = 1,
		/// <summary>
		/// Specifies a sealed item.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.InheritanceModifier/Sealed.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Sealed = 2,
	}

	/// <summary>
	/// Represents the multiplicity of a list.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum Multiplicity
 	{
		/// <summary>
		/// Specifies zero-to-many multiplicity.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.Multiplicity/ZeroMany.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		ZeroMany = 0,
		/// <summary>
		/// Specifies one multiplicity.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.Multiplicity/One.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		One = 1,
		/// <summary>
		/// Specifies Zero-or-one multiplicity.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.Multiplicity/ZeroOne.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		ZeroOne = 2,
		/// <summary>
		/// Specifies one-to-many multiplicity.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.Multiplicity/OneMany.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		OneMany = 3,
	}
	
	/// <summary>
	/// Represents the concurrency semantics of a function.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum OperationConcurrency
 	{
		/// <summary>
		/// Specifies that invocations will be serialized by the run-time scheduler.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.OperationConcurrency/Sequential.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Sequential = 0,
		/// <summary>
		/// Specifies that invocations will not involve mutation of state and are always supported.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.OperationConcurrency/Guarded.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Guarded = 1,
		/// <summary>
		/// Specifies that invocations will be executed concurrently by the runtime scheduler.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.OperationConcurrency/Concurrent.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Concurrent = 2,
	}

	/// <summary>
	/// Represents an access modifier of a type.
	/// </summary>
	[global::System.CLSCompliant(true)]
	public enum TypeAccessModifier
 	{
		/// <summary>
		/// Specifies public access.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.TypeAccessModifier/Public.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Public = 0,
		/// <summary>
		/// Specifies private access.
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResourceAttribute(@"Company.Language4.TypeAccessModifier/Private.Description", typeof(global::Company.Language4.Language4DomainModel), @"Company.Language4.GeneratedCode.DomainModelResx")]
		Private = 1,
	}

	#endregion
}
