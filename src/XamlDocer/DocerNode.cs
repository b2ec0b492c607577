  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;

  namespace XamlDocer
  {
    /// <summary>
    /// A node in the syntax tree representing a DocerNode, corresponding to an actual .NET type.
    /// Only used for namespaces and types; type members are instanced as TypeMemberDocerNode.
    /// </summary>
    public class DocerNode
    {
      #region Fields
      /// <summary>
      /// The type this node is wrapping around.
      /// </summary>
      public Type DeterminedType;
      /// <summary>
      /// The type of the node. This influences some options on the behavior of the program
      /// and must be correctly set by the code that appends the node to the parent node.
      /// </summary>
      public DocerNodeType NodeType;
      /// <summary>
      /// The name of the node without the namespace or qualifiers.
      /// </summary>
      public string Name = "";
      /// <summary>
      /// The full name of the node, including the namespace or qualifiers, if any.
      /// </summary>
      public string FullName = "";
      /// <summary>
      /// The &lt;code&gt; element in the XML documentation, if any; otherwise empty.
      /// </summary>
      public string Code;
      /// <summary>
      /// If the node has any predefined custom attributes, it is either a string with a comma separated list of attributes, otherwise an empty string
      /// </summary>
      public string Attributes;
      /// <summary>
      /// If the node has a comma separated list of interfaces it inherits, this string is not empty.
      /// All types of nodes can inherit interfaces, not only classes but also structs and interfaces.
      /// In the latter case it means that a certain interface inherits another interface.
      /// </summary>
      public string Interfaces = "";
      /// <summary>
      /// If the <see cref="NodeType"/> == <see cref="DocerNodeType.Type"/> this field specifies the base type of the type the node represents.
      /// It might be momentarily undefined.
      /// </summary>
      public Type BaseType = null;
      /// <summary>
      /// If the <see cref="NodeType"/> == <see cref="DocerNodeType.Type"/> this field specifies what type the node represents.
      /// The node might represent an interface which inherits another interface; in this case
      /// this field is set also.
      /// </summary>
      public Type RootType = null;
      /// <summary>
      /// Each item is an example on how to use the documented entity, written in C#.
      /// </summary>
      public List<string> Examples = new List<string>();
      /// <summary>
      /// Additional information about the documented entity.
      /// </summary>
      public List<string> Remarks = new List<string>();
      /// <summary>
      /// The summary if any.
      /// </summary>
      public string Summary;
      /// <summary>
      /// If this node is used for a type which can be nested within another type, this pointer
      /// establishes the connection to the parent.
      /// </summary>
      public DocerNode ParentType;
      /// <summary>
      /// List of nodes that are children of this node, if any.
      /// </summary>
      public List<DocerNode> ChildTypes = new List<DocerNode>();
      /// <summary>
      /// List of nodes that represent the fields of the type this node represents.
      /// </summary>
      public List<TypeMemberDocerNode> FieldMember = new List<TypeMemberDocerNode>();
      /// <summary>
      /// List of nodes that represent the properties of the type this node represents.
      /// </summary>
      public List<TypeMemberDocerNode> PropertyMember = new List<TypeMemberDocerNode>();
      /// <summary>
      /// List of nodes that represent the methods of the type this node represents.
      /// </summary>
      public List<TypeMemberDocerNode> MethodMember = new List<TypeMemberDocerNode>();
      /// <summary>
      /// List of nodes that represent the events of the type this node represents.
      /// </summary>
      public List<TypeMemberDocerNode> EventMember = new List<TypeMemberDocerNode>();
      #endregion
      #region Constructor
      /// <summary>
      /// Nodes are built only through the constructor with arguments, so Name, FullName and
      /// NodeType are always set.
      /// </summary>
      private DocerNode()
      {
      }
      /// <summary>
      /// Callers pass the full path as the parent's FullName plus "." plus the name; root nodes use
      /// the bare name.
      /// </summary>
      public DocerNode(string name, string fullPath, DocerNodeType nodeType)
      {
      Name = name;
      FullName = fullPath;
      NodeType = nodeType;
      }
      #endregion
      #region Properties
      /// <summary>
      /// Gets whether or not this node is exported, i.e. is unknown, a namespace or a public type.
      /// Nodes that are non-public are ignored.
      /// </summary>
      public bool IsExported
      {
      get {
        // Unknown and namespace nodes always count as exported so their contents can be listed.
        if (NodeType == DocerNodeType.Unknown || NodeType == DocerNodeType.Namespace) return(true);
        // A type declared only in the documentation has no reflected type and is never exported.
        if (DeterminedType == null) return(false); // Thats the case when the type originally is not in the assembly but supposedly in the doc
        if (DeterminedType.IsPublic || DeterminedType.IsNestedPublic) return (true);
        return (false);
      }
      }

      /// <summary>
      /// Gets whether or not this node represents an abstract type.
      /// </summary>
      public bool IsAbstract
      {
      get {
    // Reflection marks interfaces and static classes as abstract, so both give true here.
    if (DeterminedType == null) return (false);
    if (DeterminedType.IsAbstract) return (true);
        return (false);
      }
      }
      /// <summary>
      /// Gets whether or not this node represents a class or not.
      /// </summary>
      public bool IsClass
      {
      get {
    // Judged from the name text of the base or root type, not from reflection, e.g. a base type
    // System.Object gives true; a class deriving from another class counts only if one of these
    // names contains "object".
    if ((BaseType != null && BaseType.Name.ToLower().Contains("object")) ||
          (RootType != null && RootType.Name.ToLower().Contains("object"))) return (true);
    return (false);
      }
      }
      /// <summary>
      /// Gets whether or not this node represents an enum or not.
      /// </summary>
      public bool IsEnum
      {
      get {
        // Throws when DeterminedType is null, as for types known only from the documentation.
        return(DeterminedType.IsEnum);
      }
      }

      /// <summary>
      /// Gets whether or not this node represents an imported type or not.
      /// </summary>
      public bool IsImport
      {
      get {
        // Throws when DeterminedType is null.
        return(DeterminedType.IsImport);
      }
      }

      /// <summary>
      /// Gets whether or not this node represents an interface or not.
      /// </summary>
      public bool IsInterface
      {
      get {
        // Throws when DeterminedType is null.
        return(DeterminedType.IsInterface);
      }
      }
      /// <summary>
      /// Gets whether or not this node represents a sealed type or not.
      /// </summary>
      public bool IsSealed
      {
      get {
      if (DeterminedType == null) return (false);
      if (DeterminedType.IsSealed) return (true);
    return (false);
      }
      }

      /// <summary>
      /// Gets whether or not this node probably represents a type definition or not.
      /// </summary>
      public bool IsProbablyTypeDefinition
      {
      get {
    // The typedef name test comes first. After it, IsInterface and the following tests throw for a
    // node without a reflected type; IsStruct before them does not.
    if ((BaseType != null && BaseType.Name.ToLower().Contains("typedef")) ||
          (RootType != null && RootType.Name.ToLower().Contains("typedef"))) return (true);
        if (IsStruct || IsInterface || IsImport || IsEnum) return(false);
    // Anything that is not a struct, interface, import, enum or class by the tests above counts as
    // a type definition.
    if (IsClass) return (false);
        return (true);
      }
      }

      /// <summary>
      /// Gets whether or not all members of the type this node represents are static.
      /// </summary>
      public bool IsStatic
      {
      get {
        // Every member must carry the Static flag. A member whose flags were never set counts as
        // non-static, and a type with no members at all gives true.
        foreach(var member in FieldMember) if ((member.BindingFlags & System.Reflection.BindingFlags.Static) != System.Reflection.BindingFlags.Static) return(false);
        foreach(var member in PropertyMember) if ((member.BindingFlags & System.Reflection.BindingFlags.Static) != System.Reflection.BindingFlags.Static) return(false);
        foreach(var member in MethodMember) if ((member.BindingFlags & System.Reflection.BindingFlags.Static) != System.Reflection.BindingFlags.Static) return(false);
        foreach(var member in EventMember) if ((member.BindingFlags & System.Reflection.BindingFlags.Static) != System.Reflection.BindingFlags.Static) return(false);
    return(true);
      }
      }
      /// <summary>
      /// Gets whether or not this node represents a struct or not.
      /// </summary>
      public bool IsStruct
      {
      get {
        // The extension accepts a null DeterminedType and gives false.
        return(DeterminedType.IsStruct());
      }
      }

      /// <summary>
      /// Gets the number of exported child types of this node.
      /// </summary>
      public int CountPublicChildTypes
      {
      get {
    // Counts direct children only, namespaces and unknown nodes included.
    int count = 0;
        foreach(DocerNode node in ChildTypes)
        {
      if (node.IsExported) ++count;
        }
    return(count);
      }
      }
      #endregion
      #region Methods
      /// <summary>
      /// Returns the child types of the node as list.
      /// If no children, the list is empty.
      /// </summary>
      /// <returns>Returns the child types of the node as list.</returns>
      public List<DocerNode> ChildTypesAsFlatList()
      {
      // Depth-first with each child before its descendants; this node is not included, e.g.
      // children A (holding B, holding C) and D give A, B, C, D.
      List<DocerNode> nodeList = new List<DocerNode>();
    foreach(DocerNode node in ChildTypes)
    {
        nodeList.Add(node);
        nodeList.AddRange(node.ChildTypesAsFlatList());
      }
      return (nodeList);
      }

      /// <summary>
      /// Only these three characters are replaced and the dots are kept, e.g. "A.B/C" gives
      /// "A.B~C".
      /// </summary>
      public string GetSafeFileName()
      {
      // Slashes, backslashes and colons in the name parts are replaced by a tilde so the name can be used as a file name.
      string[] namespaceParts = FullName.Split('.');
      string nodePath = "";
      for (int namespaceIndex=0; namespaceIndex<namespaceParts.Length; ++namespaceIndex)
      {
        if (nodePath != "") nodePath += ".";
    namespaceParts[namespaceIndex] = namespaceParts[namespaceIndex].Replace("/", "~").Replace("\\", "~").Replace(":", "~");
        nodePath += namespaceParts[namespaceIndex];
      }
      return(nodePath);
      }
      /// <summary>
      /// Formats .NET type names by removing a System prefix and by making the generic type indices readable.
      /// </summary>
      /// <param name="text">The type name.</param>
      /// <returns>The display friendly type name.</returns>
      public static string ToDisplayFriendlyTypeName(string text)
      {
        if (text == null || string.IsNullOrEmpty(text)) return (text);
    // Reflection separates nested types with '+', e.g. "Outer+Inner" becomes "Outer.Inner".
    text = text.Replace("System.", "").Replace("+", ".");
    // Placeholders are HTML-escaped because the text goes into HTML pages. Only arities 1 to 6 are
    // rewritten; a suffix such as `7 is left as is.
    text = text.Replace("`1", "&lt;T&gt;").
      Replace("`2", "&lt;T1, T2&gt;").
      Replace("`3", "&lt;T1, T2, T3&gt;").
      Replace("`4", "&lt;T1, T2, T3, T4&gt;").
      Replace("`5", "&lt;T1, T2, T3, T4, T5&gt;").
      Replace("`6", "&lt;T1, T2, T3, T4, T5, T6&gt;");
        return (text);
      }
    public string GetDisplayNamespace()
    {
    // A namespace node is its own namespace.
    if (NodeType == DocerNodeType.Namespace) return(FullName);
      // The last part is dropped, e.g. "A.B.C" gives "A.B". For a nested type the parent type
      // stays in the result, and a top-level type gives an empty string.
      string[] namespaceParts = FullName.Split('.');
      string nodeNamespace = "";
      for (int namespaceIndex=0; namespaceIndex<namespaceParts.Length-1; ++namespaceIndex)
      {
        if (nodeNamespace != "") nodeNamespace += ".";
        nodeNamespace += namespaceParts[namespaceIndex];
      }
      return(nodeNamespace);
    }
      #endregion
      #region Find/Create Methods
      /// <summary>
      /// Finds or creates a type node according to the remaining unqualified name and returns the DocerNode.
      /// !The node thus found might represent a limited remaining name, if the type is nested within several other types!
      /// </summary>
      /// <param name="remainingPath">(Remaining) type name.</param>
    /// <returns>A DocerNode matching the namespace path.</returns>
      public DocerNode FindOrCreateTypeDocerNode(string remainingPath)
      {
      return(this.FindOrCreateDocerNode(remainingPath, DocerNodeType.Type));
      }
      /// <summary>
      /// Finds or creates a node according to the remaining unqualified name and returns the DocerNode.
      /// !The node thus found might represent a limited remaining name, if the type is nested within several other types!
      /// </summary>
      /// <param name="remainingPath">(Remaining) type name.</param>
      /// <param name="nodeType">The node type of the node found or created.</param>
    /// <returns>A DocerNode matching the namespace path.</returns>
      public DocerNode FindOrCreateDocerNode(string remainingPath, DocerNodeType nodeType)
      {
      // The first child whose name equals the first part decides. A one-part name of a different
      // kind finds no dot to strip and ends up as a same-named child of that node.
      string[] pathParts = remainingPath.Split('.');
      foreach (DocerNode node in ChildTypes)
      {
        if (node.Name == pathParts[0])
        {
          if (pathParts.Length == 1 && node.NodeType == nodeType) return (node);
          else
            return (node.FindOrCreateDocerNode(remainingPath.Substring(remainingPath.IndexOf('.')+1), nodeType));
        }
      }
      // Did not find the entry; create one
      DocerNode newChildTypeNode = new DocerNode(pathParts[0], this.FullName+"."+pathParts[0], pathParts.Length > 1? DocerNodeType.Namespace : nodeType);
      // Parent links are what WriteLinkToParentType walks upward; root nodes have none.
      newChildTypeNode.ParentType = this;
      this.ChildTypes.Add(newChildTypeNode);
      if (pathParts.Length == 1) return (newChildTypeNode);
      else return(newChildTypeNode.FindOrCreateDocerNode(remainingPath.Substring(remainingPath.IndexOf('.')+1), nodeType));
      }

      /// <summary>
      /// Finds a type node according to the remaining unqualified name and returns the DocerNode.
      /// !The node thus found might represent a limited remaining name, if the type is nested within several other types!
      /// </summary>
      /// <param name="remainingPath">(Remaining) type name.</param>
    /// <returns>A DocerNode matching the namespace path, or null if there is none.</returns>
      public DocerNode FindTypeDocerNode(string remainingPath)
      {
      // Matches by name alone, whatever the kind of node; returns null if any part is missing.
      string[] pathParts = remainingPath.Split('.');
      foreach (DocerNode node in ChildTypes)
      {
        if (node.Name == pathParts[0])
        {
          if (pathParts.Length == 1) return (node);
          else
            return (node.FindTypeDocerNode(remainingPath.Substring(remainingPath.IndexOf('.')+1)));
        }
      }
      // Did not find the type entry
      return (null);
      }

    /// <summary>
    /// Finds or creates a type member node to represent an actual type member of this node instance, which is a node representing an actual type.
    /// </summary>
    /// <param name="typeMemberName">Name of the type member.</param>
    /// <param name="memberType">The kind of the type member.</param>
    /// <returns>The node representing the type member.</returns>
      public TypeMemberDocerNode FindOrCreateTypeMember(string typeMemberName, TypeMemberDocerNodeType memberType)
      {
      // Name is the key within each kind's list, so a field and a method of the same name are
      // separate nodes. Overloads stay apart only through the parameter list in the name. Any
      // other kind returns null and adds nothing.
      if (memberType == TypeMemberDocerNodeType.Field)
      {
        foreach (TypeMemberDocerNode node in FieldMember)
        {
        if (node.Name == typeMemberName) return(node);
        }
        // New members start without binding flags, so they are not exported until flags are set.
        TypeMemberDocerNode newFieldMember = new TypeMemberDocerNode(typeMemberName, memberType);
        this.FieldMember.Add(newFieldMember);
        return(newFieldMember);
      }
      else if (memberType == TypeMemberDocerNodeType.Property)
      {
        foreach (TypeMemberDocerNode node in PropertyMember)
        {
        if (node.Name == typeMemberName) return(node);
        }
        TypeMemberDocerNode newPropertyMember = new TypeMemberDocerNode(typeMemberName, memberType);
        PropertyMember.Add(newPropertyMember);
        return(newPropertyMember);
      }
      else if (memberType == TypeMemberDocerNodeType.Method)
      {
        foreach (TypeMemberDocerNode node in MethodMember)
        {
        if (node.Name == typeMemberName) return(node);
        }
        TypeMemberDocerNode newMethodMember = new TypeMemberDocerNode(typeMemberName, memberType);
        this.MethodMember.Add(newMethodMember);
        return(newMethodMember);
      }
      else if (memberType == TypeMemberDocerNodeType.Event)
      {
        foreach (TypeMemberDocerNode node in EventMember)
        {
        if (node.Name == typeMemberName) return(node);
        }
        TypeMemberDocerNode newEventMember = new TypeMemberDocerNode(typeMemberName, memberType);
        this.EventMember.Add(newEventMember);
        return(newEventMember);
      }
      return(null);
      }
      /// <summary>
      /// Finds a type member node of this node instance, which is a node representing an actual type.
      /// </summary>
      /// <param name="typeMemberName">Name of the type member.</param>
      /// <param name="memberType">The kind of the type member.</param>
      /// <returns>The node representing the type member or null if not.</returns>
      public TypeMemberDocerNode FindTypeMember(string typeMemberName, TypeMemberDocerNodeType memberType)
      {
      // Same lookup as FindOrCreateTypeMember, but it never adds a node.
      if (memberType == TypeMemberDocerNodeType.Field)
      {
        foreach (TypeMemberDocerNode node in FieldMember)
        {
        if (node.Name == typeMemberName) return(node);
        }
      }
      else if (memberType == TypeMemberDocerNodeType.Property)
      {
        foreach (TypeMemberDocerNode node in PropertyMember)
        {
        if (node.Name == typeMemberName) return(node);
        }
      }
      else if (memberType == TypeMemberDocerNodeType.Method)
      {
        foreach (TypeMemberDocerNode node in MethodMember)
        {
        if (node.Name == typeMemberName) return(node);
        }
      }
      else if (memberType == TypeMemberDocerNodeType.Event)
      {
        foreach (TypeMemberDocerNode node in EventMember)
        {
        if (node.Name == typeMemberName) return(node);
        }
      }
      return(null);
      }
      #endregion

      public int CountExportedFieldMember()
      {
      int counter = 0;
      foreach (var member in FieldMember) if (member.IsExported) ++counter;
      return(counter);
      }

      public int CountExportedPropertyMember()
      {
      int counter = 0;
      foreach (var member in PropertyMember) if (member.IsExported) ++counter;
      return(counter);
      }

      public int CountExportedMethodMember()
      {
      int counter = 0;
      foreach (var member in MethodMember) if (member.IsExported) ++counter;
      return(counter);
      }

      public int CountExportedCreatorMethodMember()
      {
      int counter = 0;
      // Constructors are recognized only by "#ctor" in the name.
      foreach (var member in MethodMember) if (member.IsExported) if (member.Name != null && member.Name.Contains("#ctor")) ++counter;
      return(counter);
      }

      public int CountExportedNonCreatorMethodMember()
      {
      // Both counts apply the same IsExported filter, so the difference is never negative.
      return(CountExportedMethodMember() - CountExportedCreatorMethodMember());
      }

      public int CountExportedEventMember()
      {
      int counter = 0;
      foreach (var member in EventMember) if (member.IsExported) ++counter;
      return(counter);
      }

    /// <summary>
    /// Recursively builds an HTML snippet with lines linking the parent types of the type this node represents.
    /// </summary>
    /// <param name="thisAsLink">True value tells that the name of this type should appear itself as link; otherwise just as text </param>
    /// <param name="indent">String of spaces to indent.</param>
    /// <returns>The HTML snippet.</returns>
    public string WriteLinkToParentType(bool thisAsLink, ref string indent)
    {
        // Builds from the outermost parent down; an Unknown parent ends the chain. Parents are
        // always written as links.
        string result = "";
      if (ParentType != null && ParentType.NodeType != DocerNodeType.Unknown)
      {
    // The indent before the plus is read before the recursive call extends it through ref, so the
    // parent's lines get the shorter prefix.
    result += indent + ParentType.WriteLinkToParentType(true, ref indent) + "<br />\n";
      }
      // Each level adds two non-breaking spaces and the caller sees the grown indent, e.g. three
      // levels starting from "" leave six.
      indent = indent + "&nbsp;&nbsp;";
      // Only exported nodes link, to "./" plus the safe file name plus ".html".
      result += indent + (this.IsExported && thisAsLink? "<a href=\"./" + this.GetSafeFileName() + ".html\">" + this.Name + "</a>" : this.Name);
      return(result);
    }
    } // end of class DocerNode
  }
