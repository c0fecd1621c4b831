// Types RestClient.cs names that its generated file did not hold; declared without members.
namespace Belnono.RestClient
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class ApplyQueryOption
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class CountQueryOption
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class FilterQueryOption
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmExpression
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmNavigationSource
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmReferentialConstraint
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmType
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class IEdmVocabularyAnnotatable
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class ODataQueryContext
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class ODataQueryValidator
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class ODataRawQueryOptions
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class OrderByQueryOption
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class SelectExpandQueryOption
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class SkipQueryOption
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class SkipTokenQueryOption
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public class TopQueryOption
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum IEdmEntityContainerElementContainerElementKind
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum IEdmEntityContainerSchemaElementKind
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum IEdmNavigationPropertyOnDelete
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum IEdmNavigationPropertyPropertyKind
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum IEdmPathExpressionExpressionKind
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum IEdmPropertyPropertyKind
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum IEdmSchemaElementSchemaElementKind
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum IEdmStructuralPropertyPropertyKind
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum IEdmStructuredTypeTypeKind
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum IEdmTermSchemaElementKind
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum ODataQuerySettingsHandleNullPropagation
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum OrderByClauseDirection
    {
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "10.1.11.0 (Newtonsoft.Json v10.0.0.0)")]
    public enum SingleValueNodeKind
    {
    }
}
