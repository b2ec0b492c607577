  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;

  namespace XamlDocer
  {

    /// <summary>
    /// Defines the class structure of an abstract syntax tree representation of the .NEt assembly.
    /// This structure consists of nodes which usually reference .NET types or constructs like namespaces, but can also represent _unknown types_
    /// which are referenced within the executable or are declared in the documentation, but not presented by the reflected .NET assembly.
    /// </summary>
    public class DocerTree
    {
      #region Singleton
      /// <summary>
      /// Singleton instance.
      /// The class provides its instance by itself to assure that only one is used.
      /// </summary>
      private static DocerTree _instance = null;
      /// <summary>
      /// Gets the singleton instance. Lazy constructed on first call.
      /// </summary>
      public static DocerTree Instance
      {
      get
        {
      // Created on first access. The constructor is public, so further independent trees can still
      // be made beside this instance.
      if (_instance==null) _instance = new DocerTree();
      return _instance;
        }
      }
      #endregion
      #region Fields
      /// <summary>
      /// List of root _nodes found in the assembly.
      /// </summary>
      public List<DocerNode> RootNodes = new List<DocerNode>();
      #endregion
      #region Constructor
      /// <summary>
      /// Constructor.
      /// </summary>
      public DocerTree()
      {
      }
      #endregion
      #region (Public) Methods
      /// <summary>
      /// Clears the structures for a new run.
      /// </summary>
      public void Clear()
      {
    RootNodes.Clear();
      }

      /// <summary>
      /// Finds or creates a DocerNode according to the qualified name and returns it.
      /// Each namespace or type nests in the others according to their namespaces.
      /// Each component is separated by a dot in the qualified name. It can be a name prefix plus namespace or a type without a namespace.
      /// This method walks this structure.
      /// Created DocerNodes constitute nodes on the syntax tree, which is the realm of this program, and provides the basic data to output.
      /// </summary>
      /// <param name="qualifiedName">Qualified name (name prefix, namespace and type).</param>
      /// <param name="nodeType">The node type of the node found or created.</param>
    /// <returns>The headmost DocerNode from the structure matching the qualified name.</returns>
      public DocerNode FindOrCreateDocerNode(string qualifiedName, DocerNodeType nodeType)
      {
      // Assembly names keep their dots and become a single root node instead of a chain of
      // namespace nodes.
      string[] qualifierParts = (nodeType == DocerNodeType.Assembly)? new string[] { qualifiedName } : qualifiedName.Split('.');
      foreach (DocerNode rootNode in RootNodes)
      {
        // The first Unknown root takes over any lookup of a non-Unknown kind, and the whole
        // qualified name, first part included, is then resolved beneath it.
        if (rootNode.NodeType == DocerNodeType.Unknown
          && !(rootNode.NodeType == nodeType))
        {
          return(rootNode.FindOrCreateDocerNode(qualifiedName, nodeType));
        }
        // The first root whose name equals the first part decides. A one-part name that matches
        // with a different kind finds no dot to strip, so a same-named child is found or created
        // inside that root.
        if (rootNode.Name == qualifierParts[0])
        {
          if (qualifierParts.Length == 1 && rootNode.NodeType == nodeType) return (rootNode);
          else
            return (rootNode.FindOrCreateDocerNode(qualifiedName.Substring(qualifiedName.IndexOf('.')+1), nodeType));
        }
      }
      // Did not find the entry; create one
      DocerNode newRootNode = new DocerNode(qualifierParts[0], qualifierParts[0], qualifierParts.Length > 1? DocerNodeType.Namespace : nodeType);
      // Only the last part gets the requested kind; every part before it becomes a Namespace node,
      // e.g. "A.B.C" as Type gives namespace A, namespace B and type C.
      RootNodes.Add(newRootNode);
      if (qualifierParts.Length == 1) return (newRootNode);
      else return(newRootNode.FindOrCreateDocerNode(qualifiedName.Substring(qualifiedName.IndexOf('.')+1), nodeType));
      }
      /// <summary>
      /// Lookup only, never adds nodes. The kind is checked only when a one-part name matches a
      /// root; deeper levels match by name alone. Returns null when no root matches the first part.
      /// </summary>
      public DocerNode FindDocerNode(string type, DocerNodeType nodeType)
      {
      string[] qualifierParts = type.Split('.');
      foreach (DocerNode rootNode in RootNodes)
      {
        if (rootNode.NodeType == DocerNodeType.Unknown
          && !(rootNode.NodeType == nodeType))
        {
          return(rootNode.FindTypeDocerNode(type));
        }
        if (rootNode.Name == qualifierParts[0])
        {
          if (qualifierParts.Length == 1 && rootNode.NodeType == nodeType) return (rootNode);
          else
            return (rootNode.FindTypeDocerNode(type.Substring(type.IndexOf('.')+1)));
        }
      }
      // Did not find the entry
      return (null);
      }

    /// <summary>
    /// Finds or creates a DocerNode of the DocerNodeType.Assembly kind. Creates and adds one if it does not exist.
    /// In theory, there should only be one root node of such kind.
    /// </summary>
    /// <param name="assemblyName">Name of the assembly.</param>
    public DocerNode FindOrCreateAssemblyDocerNode(string assemblyName)
    {
      return(this.FindOrCreateDocerNode(assemblyName, DocerNodeType.Assembly));
    }
      /// <summary>
      /// The parameter list is cut off at the first '(' so dots inside parameter types are not
      /// taken as qualifiers, e.g. "N.T.M(System.Int32)" gives type "N.T" and member
      /// "M(System.Int32)".
      /// </summary>
      public TypeMemberDocerNode FindOrCreateTypeMemberDocerNode(string typeMemberName, TypeMemberDocerNodeType memberType)
      {
      string[] nameParts = typeMemberName.Split('(');
      // Split removed the '(' itself, so it is put back in front of the parameter list.
      if (nameParts.Length > 1) nameParts[1] = "(" + nameParts[1];
      string[] qualifierParts = nameParts[0].Split('.');
      string typeName = "";
      for (int namePartIndex=0; namePartIndex<qualifierParts.Length-1; ++namePartIndex)
      {
        if (typeName != "") typeName += ".";
        typeName += qualifierParts[namePartIndex];
      }
      DocerNode typeNode = FindOrCreateDocerNode(typeName, DocerNodeType.Type);
      if (typeNode == null) return(null);
      else return(typeNode.FindOrCreateTypeMember(qualifierParts[qualifierParts.Length-1] + (nameParts.Length > 1? nameParts[1] : ""), memberType));

      }
      public TypeMemberDocerNode FindTypeMemberDocerNode(string typeMemberName, TypeMemberDocerNodeType memberType)
      {
      string[] nameParts = typeMemberName.Split('(');
      if (nameParts.Length > 1) nameParts[1] = "(" + nameParts[1];
      string[] qualifierParts = nameParts[0].Split('.');
      string typeName = "";
      for (int namePartIndex=0; namePartIndex<qualifierParts.Length-1; ++namePartIndex)
      {
        if (typeName != "") typeName += ".";
        typeName += qualifierParts[namePartIndex];
      }
      // Returns null rather than creating the type when it is not already in the tree.
      DocerNode typeNode = this.FindDocerNode(typeName, DocerNodeType.Type);
      if (typeNode == null) return(null); // this could happens with nonpublic node if they are not checked out
      else
      {
        string memberName = qualifierParts[qualifierParts.Length-1];
        // Only the member name is normalized, not the parameter list.
        // FindOrCreateTypeMemberDocerNode stores names unchanged, so a lookup matches only if the
        // stored name already has this form.
        memberName = memberName.Replace("System.", "").Replace("System#", "");
        // '#' becomes '.' except in constructor names, so "#ctor" stays the key for constructors.
        if (!memberName.Contains("#ctor")) memberName = memberName.Replace("#", ".");
        return(typeNode.FindTypeMember(memberName + (nameParts.Length > 1? nameParts[1] : ""), memberType));
      }
      }
      #endregion
    }
  }
