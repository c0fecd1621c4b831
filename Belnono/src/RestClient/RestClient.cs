namespace Belnono.RestClient
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class OrderByClause 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("thenBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public OrderByClause ThenBy { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("expression", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SingleValueNode Expression { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("direction", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public OrderByClauseDirection? Direction { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("rangeVariable", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public RangeVariable RangeVariable { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("itemType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmTypeReference ItemType { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class ODataQuerySettings 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("ensureStableOrdering", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnsureStableOrdering { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("handleNullPropagation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ODataQuerySettingsHandleNullPropagation? HandleNullPropagation { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("enableConstantParameterization", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableConstantParameterization { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("enableCorrelatedSubqueryBuffering", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableCorrelatedSubqueryBuffering { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("pageSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PageSize { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("handleReferenceNavigationPropertyExpandFilter", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HandleReferenceNavigationPropertyExpandFilter { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class ODataQueryOptions 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("request", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public object Request { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("context", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ODataQueryContext Context { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("rawValues", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ODataRawQueryOptions RawValues { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("selectExpand", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SelectExpandQueryOption SelectExpand { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("apply", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ApplyQueryOption Apply { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("filter", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public FilterQueryOption Filter { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("orderBy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public OrderByQueryOption OrderBy { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("skip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SkipQueryOption Skip { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("skipToken", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SkipTokenQueryOption SkipToken { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("top", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TopQueryOption Top { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("count", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CountQueryOption Count { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("validator", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ODataQueryValidator Validator { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("ifMatch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public object IfMatch { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("ifNoneMatch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public object IfNoneMatch { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmSchemaElement 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("schemaElementKind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmSchemaElementSchemaElementKind? SchemaElementKind { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("namespace", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Namespace { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmVocabularyAnnotation 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("qualifier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Qualifier { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("term", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmTerm Term { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("target", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmVocabularyAnnotatable Target { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("value", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmExpression Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmEntityContainer 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("elements", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<IEdmEntityContainerElement> Elements { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("schemaElementKind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmEntityContainerSchemaElementKind? SchemaElementKind { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("namespace", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Namespace { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmNavigationPropertyBinding 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("navigationProperty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmNavigationProperty NavigationProperty { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("target", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmNavigationSource Target { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("path", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmPathExpression Path { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmPathExpression 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("pathSegments", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> PathSegments { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("path", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Path { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("expressionKind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmPathExpressionExpressionKind? ExpressionKind { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class ODataPathSegment 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("edmType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmType EdmType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("identifier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Identifier { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class SingleValueNode 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeReference", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmTypeReference TypeReference { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("kind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SingleValueNodeKind? Kind { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class RangeVariable 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("typeReference", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmTypeReference TypeReference { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("kind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Kind { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmTypeReference 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("isNullable", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsNullable { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("definition", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmType Definition { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmTerm 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmTypeReference Type { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("appliesTo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AppliesTo { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("defaultValue", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DefaultValue { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("schemaElementKind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmTermSchemaElementKind? SchemaElementKind { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("namespace", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Namespace { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmEntityContainerElement 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("containerElementKind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmEntityContainerElementContainerElementKind? ContainerElementKind { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("container", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmEntityContainer Container { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmNavigationProperty 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("partner", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmNavigationProperty Partner { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("onDelete", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmNavigationPropertyOnDelete? OnDelete { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("containsTarget", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ContainsTarget { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("referentialConstraint", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmReferentialConstraint ReferentialConstraint { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("propertyKind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmNavigationPropertyPropertyKind? PropertyKind { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmTypeReference Type { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("declaringType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmStructuredType DeclaringType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmStructuredType 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("isAbstract", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsAbstract { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("isOpen", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsOpen { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("baseType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmStructuredType BaseType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("declaredProperties", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<IEdmProperty> DeclaredProperties { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("typeKind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmStructuredTypeTypeKind? TypeKind { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class EdmReferentialConstraintPropertyPair 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("dependentProperty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmStructuralProperty DependentProperty { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("principalProperty", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmStructuralProperty PrincipalProperty { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmProperty 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("propertyKind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmPropertyPropertyKind? PropertyKind { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmTypeReference Type { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("declaringType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmStructuredType DeclaringType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmStructuralProperty 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("defaultValueString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DefaultValueString { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("propertyKind", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmStructuralPropertyPropertyKind? PropertyKind { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmTypeReference Type { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("declaringType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IEdmStructuredType DeclaringType { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Name { get; set; }
    }
}
