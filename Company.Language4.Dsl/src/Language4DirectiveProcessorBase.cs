using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Microsoft.VisualStudio.TextTemplating;
namespace Company.Language4
{	/// <summary>
	/// A directive processor for the Language4 language.
	/// </summary>
	public class Language4DirectiveProcessorBase : RequiresProvidesDirectiveProcessor
	{
    #region Constants
		/// <summary>
		/// The name of the Language4 directive processor.
		/// </summary>
		public const string Language4DirectiveProcessorName = "Language4DirectiveProcessor";

		// The name of the FileName parameter.
		private const string requiresFileParameter = "FileName";
		
		// The name of the Validation parameter.
		private const string requiresValidationParameter = "Validation";
		
		// The name of the ModelRoot parameter.
		private const string providesModelParameter = "ModelRoot";
		
		// The default name of the ModelRoot parameter.
		private const string defaultProvidesModelParameter = "ModelRoot";
		
		// The name of the supported directive.
		private const string supportedDirectiveName = "Language4";
    #endregion

    #region Fields
		// Remembers whether or not we have run one-time code generation.
		private bool oneTimeCodeGenerated = false;
    #endregion

    #region Constructor
		/// <summary>
		/// Creates an instance of the Language4DirectiveProcessor class.
		/// </summary>
		public Language4DirectiveProcessorBase()
		{
		}
    #endregion

    #region RequiresProvidesDirectiveProcessor overrides
    #region Properties
		/// <summary>
		/// Gets the directive processor's friendly name.
		/// </summary>
		protected override string FriendlyName
		{
			get
			{
				return Language4DirectiveProcessorName;
			}
		}
    #endregion

    #region Methods
		/// <summary>
		/// Determines if the specified directive is supported by this directive processor.
		/// </summary>
		/// <param name="directiveName">The name of the directive to check.</param>
		/// <returns>True if the directive is supported, false otherwise.</returns>
		public override bool IsDirectiveSupported(string directiveName)
		{
			// The comparison is case-insensitive, so "language4" and "LANGUAGE4" are both
			// accepted.
			return StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0;
		}
		
		/// <summary>
		/// Starts processing a run of directives.
		/// </summary>
		/// <param name="languageProvider">Language provider to used to generate code.</param>
		/// <param name="templateContents">The contents of the template.</param>
		/// <param name="errors">Collection of compiler errors.</param>
		public override void StartProcessingRun(CodeDomProvider languageProvider, String templateContents, CompilerErrorCollection errors)
		{
			// The flag is reset before each run so that the next run emits the resolver method
			// again.
			this.oneTimeCodeGenerated = false;
			base.StartProcessingRun(languageProvider, templateContents, errors);
		}
		
		/// <summary>
		/// Initializes the arguments associated with the required parameters and their default values.
		/// Parameters that are required must be added to the dictionary here.
		/// </summary>
		/// <param name="directiveName">Name of directive being preprocessed.</param>
		/// <param name="requiresDictionary">Dictionary of required attributes. Must be case insensitive.</param>
		protected override void InitializeRequiresDictionary(string directiveName, IDictionary<string, string> requiresDictionary)
		{
			if(StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// A null value leaves FileName with no default. An empty Validation value means no
				// ValidateStore call is generated.
				requiresDictionary[requiresFileParameter] = null;
				requiresDictionary[requiresValidationParameter] = "";
			}
		}
		
		/// <summary>
		/// Initializes the arguments associated with the arguments that the directive provides and their default values.
		/// Parameters that are provided must be added to the dictionary here.
		/// </summary>
		/// <param name="directiveName">Name of directive being preprocessed.</param>
		/// <param name="providesDictionary">Dictionary of provided arguments. Must be case insensitive.</param>
		protected override void InitializeProvidesDictionary(string directiveName, IDictionary<string, string> providesDictionary)
		{
			if(StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// A template can rename what the directive provides. That renames both the
				// generated property and its backing field.
				providesDictionary[providesModelParameter] = defaultProvidesModelParameter;
			}
		}
		
		/// <summary>
		/// Generate code to be emitted in the transform code.
		/// </summary>
		/// <param name="directiveName">The name of the directive this processor is processing.</param>
		/// <param name="codeBuffer">Code section being generated.</param>
		/// <param name="languageProvider">Language provider used to generate the code.</param>
		/// <param name="requiresArguments">Arguments specified and required.</param>
		/// <param name="providesArguments">Arguments specified and provided.</param>
		protected override void GenerateTransformCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if(StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				CodeGeneratorOptions options;
				StringWriter writer;
				if(languageProvider != null)
				{
					// The field name must match the one assigned in
					// GeneratePostInitializationCode, which builds it with the same expression.
					// For example, ModelRoot gives the field "modelrootValue" and the property
					// "ModelRoot".
					string modelValueName = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value";
					CodeMemberField modelValueField = new CodeMemberField();
					modelValueField.Name = modelValueName;
					modelValueField.Type = new CodeTypeReference(typeof(ModelRoot));
					modelValueField.Attributes = MemberAttributes.Private;
					CodeMemberProperty modelValueProperty = new CodeMemberProperty();
					modelValueProperty.Name = providesArguments[providesModelParameter];
					modelValueProperty.Type = new CodeTypeReference(typeof(ModelRoot));
					modelValueProperty.Attributes = MemberAttributes.Private;
					modelValueProperty.HasSet = false;
					modelValueProperty.HasGet = true;
					modelValueProperty.GetStatements.Add(
						new CodeMethodReturnStatement(
							new CodeFieldReferenceExpression(
								new CodeThisReferenceExpression(), 
								modelValueName)));
					CodeMemberMethod fileNameResolverMethod = null;
					CodeVariableDeclarationStatement templatePathStatement;
					CodeMethodReturnStatement fileResolverInvokeStatement;
					// The resolver method is emitted only once per processing run. Each directive
					// adds members to the same generated class, and a second copy would fail to
					// compile. It is also skipped when the template file does not exist on disk.
					// The model path it embeds is the FileName of the first directive that emits
					// it.
					if(!this.oneTimeCodeGenerated && File.Exists(Host.TemplateFile))
					{
						fileNameResolverMethod = new CodeMemberMethod();
						fileNameResolverMethod.Name = "ConvertModelRootRelativePathToTemplateRelativePath";
						fileNameResolverMethod.ReturnType = new CodeTypeReference(typeof(string));
						fileNameResolverMethod.Parameters.Add(new CodeParameterDeclarationExpression(typeof(string), "path"));
						fileNameResolverMethod.Attributes = MemberAttributes.Public;
						// FileName has already been replaced by the host-resolved path in
						// PostProcessArguments, and that resolved path is embedded as a literal.
						CodeVariableDeclarationStatement modelPathStatement = new CodeVariableDeclarationStatement(typeof(string), "modelPath", new CodePrimitiveExpression(requiresArguments[requiresFileParameter]));
						fileNameResolverMethod.Statements.Add(modelPathStatement);
						templatePathStatement = new CodeVariableDeclarationStatement(typeof(string), "templatePath", new CodePrimitiveExpression(this.Host.TemplateFile));
						fileNameResolverMethod.Statements.Add(templatePathStatement);
						fileResolverInvokeStatement = new CodeMethodReturnStatement(
							new CodeMethodInvokeExpression(
								new CodeMethodReferenceExpression(new CodeTypeReferenceExpression("Microsoft.VisualStudio.TextTemplating.VSHost.ModelingTextTransformation"), "ConvertModelRelativePathToTemplateRelativePath"),
								new CodeVariableReferenceExpression("modelPath"),
								new CodeVariableReferenceExpression("templatePath"),
								new CodeVariableReferenceExpression("path")));
						fileNameResolverMethod.Statements.Add(fileResolverInvokeStatement);
					}
					options = new CodeGeneratorOptions();
					options.BlankLinesBetweenMembers = true;
					options.IndentString = "    ";
					options.VerbatimOrder = true;
					options.BracingStyle = "C";
					// The StringWriter wraps codeBuffer, so the generated text is appended to the
					// caller's builder.
					using(writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
					{
						languageProvider.GenerateCodeFromMember(modelValueField, writer, options);
						languageProvider.GenerateCodeFromMember(modelValueProperty, writer, options);
						if(fileNameResolverMethod != null)
						{
							languageProvider.GenerateCodeFromMember(fileNameResolverMethod, writer, options);
						}
					}
					// The flag is set even when the resolver was skipped because the template file
					// was missing, so later directives in this run never retry. It stays false
					// when languageProvider is null.
					this.oneTimeCodeGenerated = true;
				}
			}

		}
		
		/// <summary>
		/// Generate code to be emitted before the host is initialized.
		/// </summary>
		/// <param name="directiveName">The name of the directive this processor is processing.</param>
		/// <param name="codeBuffer">Code section being generated.</param>
		/// <param name="languageProvider">Language provider used to generate the code.</param>
		/// <param name="requiresArguments">Arguments specified and required.</param>
		/// <param name="providesArguments">Arguments specified and provided.</param>
		protected override void GeneratePreInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if(StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				if(languageProvider != null)
				{
					// Each name becomes this.AddDomainModel(typeof(...)) before the host is
					// initialized, so the store knows the domain model before the model is loaded.
					string[] domainModelTypeNames =  {
						"Company.Language4.Language4DomainModel",
					};

					CodeGeneratorOptions options;
					StringWriter writer;
					options = new CodeGeneratorOptions();
					options.BlankLinesBetweenMembers = true;
					options.IndentString = "    ";
					options.VerbatimOrder = true;
					options.BracingStyle = "C";
					using(writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
					{
						foreach(string domainModel in domainModelTypeNames)
						{
							CodeExpressionStatement statement =
								new CodeExpressionStatement(
									new CodeMethodInvokeExpression(
										new CodeMethodReferenceExpression(
											new CodeThisReferenceExpression(), 
											"AddDomainModel"), 
										new CodeTypeOfExpression(domainModel)));
											
							languageProvider.GenerateCodeFromStatement(statement, writer, options);
						}
					}
				}
			}

		}
		
		/// <summary>
		/// Gets whether the diagram file is loaded together with the model file.
		/// </summary>
		protected virtual bool LoadDiagramData
		{
			// Override this to return true to load the diagram file and enable diagram rules along
			// with the model.
			get { return false; }
		}

		/// <summary>
		/// Generates code that is emitted after the host is initialized.
		/// </summary>
		/// <param name="directiveName">Name of directive being preprocessed.</param>
		/// <param name="codeBuffer">Code section being generated.</param>
		/// <param name="languageProvider">Language provider used to generate the code.</param>
		/// <param name="requiresArguments">Arguments specified and required.</param>
		/// <param name="providesArguments">Arguments specified and provided.</param>
		protected override void GeneratePostInitializationCode(string directiveName, StringBuilder codeBuffer, CodeDomProvider languageProvider, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if(StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				string fileName = requiresArguments[requiresFileParameter];
				// The output encoding follows the model file only when that file exists. An empty
				// or missing FileName leaves the host's encoding in place.
				if(!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
				{
					Host.SetOutputEncoding(EncodingHelper.GetEncoding(fileName), false);
				}
				if(languageProvider != null)
				{
					CodeGeneratorOptions options;
					StringWriter writer;
					// For the default provides name this gives "modelrootTransaction".
					string transactionVariableName = providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Transaction";
					
					// The variable starts as null so the finally block can test it. If
					// BeginTransaction throws, the variable stays null and Dispose is skipped.
					CodeVariableDeclarationStatement transactionVariableInitDeclaration = new CodeVariableDeclarationStatement(
						new CodeTypeReference(typeof(Transaction)), 
						transactionVariableName,
						new CodePrimitiveExpression(null));

					CodeBinaryOperatorExpression disposeIfExpression = new CodeBinaryOperatorExpression(
						new CodeVariableReferenceExpression(transactionVariableName),
						CodeBinaryOperatorType.IdentityInequality, 
						new CodePrimitiveExpression(null));
					
					CodeStatement disposeIfStatement = 
						new CodeConditionStatement(
							disposeIfExpression,
							new CodeExpressionStatement(
								new CodeMethodInvokeExpression(
									new CodeVariableReferenceExpression(transactionVariableName),
									"Dispose")));

					List<CodeStatement> statements = new List<CodeStatement>();
					
					CodeVariableDeclarationStatement serializationResultDeclarationStatement = 
						new CodeVariableDeclarationStatement(
							new CodeTypeReference(typeof(SerializationResult)),
							"serializationResult",
							new CodeObjectCreateExpression(
								new CodeTypeReference(typeof(SerializationResult))));

					CodeMethodInvokeExpression enableDiagramRules = null;
					CodeVariableDeclarationStatement fileNameDeclaration = null;
					CodeAssignStatement diagramFileNameAssignment = null;

					// LoadDiagramData is false unless a subclass overrides it. In that case only
					// the model file is loaded, and no diagram rules or diagram file name are
					// emitted.
					if (this.LoadDiagramData)
					{
						// Enable diagram rules.
						enableDiagramRules = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(
								new CodeTypeReferenceExpression("Language4DomainModel"),
								"EnableDiagramRules"),
							new CodePropertyReferenceExpression(
								new CodeThisReferenceExpression(),
								"Store"));

						fileNameDeclaration = new CodeVariableDeclarationStatement(
							new CodeTypeReference("System.String"),
							"diagramFileName");
						// The diagram path is the model path with ".diagram" appended. For
						// example, "C:\m\a.x" becomes "C:\m\a.x.diagram".
						diagramFileNameAssignment = new CodeAssignStatement(
							new CodeVariableReferenceExpression("diagramFileName"), 
							new CodeBinaryOperatorExpression(
								new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
								CodeBinaryOperatorType.Add,
								new CodePrimitiveExpression(".diagram")));

						// Load the model file.
						statements.Add(serializationResultDeclarationStatement);
						// The "Load" transaction is opened before loading so that every loaded
						// element is created inside it. The true argument marks the transaction as
						// serializing.
						statements.Add(new CodeAssignStatement(
							new CodeVariableReferenceExpression(transactionVariableName),
							new CodeMethodInvokeExpression(
								new CodePropertyReferenceExpression(
									new CodePropertyReferenceExpression(
										new CodeThisReferenceExpression(), 
										"Store"), 
									"TransactionManager"),
								"BeginTransaction",
								new CodePrimitiveExpression("Load"),
								new CodePrimitiveExpression(true))));
					}
					else
					{
						// Load the model file.
						statements.Add(serializationResultDeclarationStatement);
						statements.Add(new CodeAssignStatement(
							new CodeVariableReferenceExpression(transactionVariableName),
							new CodeMethodInvokeExpression(
								new CodePropertyReferenceExpression(
									new CodePropertyReferenceExpression(
										new CodeThisReferenceExpression(), 
										"Store"), 
									"TransactionManager"),
								"BeginTransaction",
								new CodePrimitiveExpression("Load"),
								new CodePrimitiveExpression(true))));
					}


					// The trailing CodePrimitiveExpression() arguments have no value and are
					// emitted as null.
					CodeMethodInvokeExpression invokeStatement;
					if (this.LoadDiagramData)
					{
						// Load the model file together with its diagram file.
						invokeStatement = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(
								new CodeFieldReferenceExpression(
									new CodeTypeReferenceExpression(typeof(Language4SerializationHelper)), 
									"Instance"), 
								"LoadModelAndDiagram"),
								new CodeVariableReferenceExpression("serializationResult"),
								new CodePropertyReferenceExpression(
									new CodeThisReferenceExpression(), 
									"Store"), 
								new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
								new CodeVariableReferenceExpression("diagramFileName"),
								new CodePrimitiveExpression(),
								new CodePrimitiveExpression(),
								new CodePrimitiveExpression());
					}
					else
					{
						// Just load the model file.
						invokeStatement = new CodeMethodInvokeExpression(
							new CodeMethodReferenceExpression(
								new CodeFieldReferenceExpression(
									new CodeTypeReferenceExpression(typeof(Language4SerializationHelper)), 
									"Instance"), 
								"LoadModel"),
								new CodeVariableReferenceExpression("serializationResult"),
								new CodePropertyReferenceExpression(
									new CodeThisReferenceExpression(), 
									"Store"), 
								new CodePrimitiveExpression(requiresArguments[requiresFileParameter]),
								new CodePrimitiveExpression(),
								new CodePrimitiveExpression(),
								new CodePrimitiveExpression());

					}
			
					

					// This field name must stay identical to the one declared in
					// GenerateTransformCode.
					statements.Add(
						new CodeAssignStatement(
							new CodeFieldReferenceExpression(
								new CodeThisReferenceExpression(), 
								providesArguments[providesModelParameter].ToLower(CultureInfo.InvariantCulture) + "Value"),
							invokeStatement));

					// Check for serialization error and throw.
					statements.Add(
						new CodeConditionStatement(
							new CodePropertyReferenceExpression(
								new CodeVariableReferenceExpression("serializationResult"),
								"Failed"),
							new CodeThrowExceptionStatement(
								new CodeObjectCreateExpression(
									new CodeTypeReference(typeof(SerializationException)),
									new CodeVariableReferenceExpression("serializationResult")))));

					// Commit comes after the Failed check. A failed load throws first, and the
					// finally block then disposes the transaction without committing it.
					statements.Add(
						new CodeExpressionStatement(
							new CodeMethodInvokeExpression(
								new CodeVariableReferenceExpression(transactionVariableName),
								"Commit")));

					CodeStatement[] innerTryStatements = statements.ToArray();

					// There are no catch clauses, so load and serialization exceptions reach the
					// template. The finally block only disposes the transaction.
					CodeTryCatchFinallyStatement codeBlockTryFinallyStatement = 
						new CodeTryCatchFinallyStatement(
							innerTryStatements, 
							new CodeCatchClause[] {},
							new CodeStatement[] {
								disposeIfStatement});


					CodeMethodInvokeExpression codeBlockValidationInvokeExpression;
					// Validation defaults to "", which generates no validation call. Any other
					// value is passed unchanged to ValidateStore along with this.Errors.
					string validationContexts = requiresArguments[requiresValidationParameter];
					if (string.IsNullOrEmpty(validationContexts))
					{
						codeBlockValidationInvokeExpression = null;
					}
					else
					{
						codeBlockValidationInvokeExpression = new CodeMethodInvokeExpression(
							new CodeThisReferenceExpression(),
							"ValidateStore",
							new CodePrimitiveExpression(validationContexts),
							new CodePropertyReferenceExpression(
								new CodeThisReferenceExpression(),
								"Errors"));
					}

					options = new CodeGeneratorOptions();
					options.BlankLinesBetweenMembers = true;
					options.IndentString = "    ";
					options.VerbatimOrder = true;
					options.BracingStyle = "C";
					// The emission order is required. Diagram rules are enabled before loading.
					// diagramFileName is declared before the try block that reads it. Validation
					// runs only after the commit, on the loaded store.
					using (writer = new StringWriter(codeBuffer, CultureInfo.InvariantCulture))
					{
						if (enableDiagramRules != null)
						{
							languageProvider.GenerateCodeFromStatement(
								new CodeExpressionStatement(enableDiagramRules),
								writer, 
								options);
						}
						if (fileNameDeclaration != null)
						{
							languageProvider.GenerateCodeFromStatement(
								fileNameDeclaration,
								writer,
								options);
							languageProvider.GenerateCodeFromStatement(
								diagramFileNameAssignment,
								writer,
								options);
						}
						languageProvider.GenerateCodeFromStatement(
							transactionVariableInitDeclaration,
							writer,
							options);
						languageProvider.GenerateCodeFromStatement(
							codeBlockTryFinallyStatement,
							writer,
							options);
						if (codeBlockValidationInvokeExpression != null)
						{
							languageProvider.GenerateCodeFromStatement(
								new CodeExpressionStatement(codeBlockValidationInvokeExpression),
								writer,
								options);
						}
					}
				}
			}

		}
		
		/// <summary>
		/// Post-processes the arguments.
		/// </summary>
		/// <param name="directiveName">Name of directive being preprocessed.</param>
		/// <param name="requiresArguments">Arguments specified and required.</param>
		/// <param name="providesArguments">Arguments specified and provided.</param>
		protected override void PostProcessArguments(string directiveName, IDictionary<string, string> requiresArguments, IDictionary<string, string> providesArguments)
		{
			if(StringComparer.OrdinalIgnoreCase.Compare(directiveName, supportedDirectiveName) == 0)
			{
				// The FileName argument is replaced by the path the host resolves. Later reads of
				// this entry get the resolved path instead of the text written in the template.
				requiresArguments[requiresFileParameter] = Host.ResolvePath(requiresArguments[requiresFileParameter]);
			}
		}
		/// <summary>
		/// Gets the imports necessary to run the generated transformation code.
		/// </summary>
		/// <returns>A string array containing the imports this directive processor needs.</returns>
		public override string[] GetImportsForProcessingRun()
		{
			// These namespaces are added to the base imports so that template code can use the
			// model types without qualifying them.
			return new List<string>(base.GetImportsForProcessingRun())
			{
				"Microsoft.VisualStudio.Modeling",
				"System.CodeDom.Compiler",
				"Company.Language4",
			}
			.ToArray();
		}

		/// <summary>
		/// Gets the references necessary to use the generated transformation code.
		/// </summary>
		/// <returns>A string array containing the references this directive processor needs.</returns>
		public override string[] GetReferencesForProcessingRun()
		{
			// This assembly, the Diagram and Store assemblies, and one library given only by file
			// name are referenced. The host has to locate that last one.
			return new List<string>(base.GetReferencesForProcessingRun())
			{
				this.GetType().Assembly.Location,
				typeof(Diagram).Assembly.Location,
				typeof(Store).Assembly.Location,
				"Microsoft.VisualStudio.TextTemplating.Modeling.10.0.dll"
			}
			.ToArray();
		}
    #endregion
    #endregion
	}
}
