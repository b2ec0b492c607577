  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;

  namespace XamlDocer
  {
    /// <summary>
    /// A node in the syntax tree representing a type member DocerNode, corresponding to an actual .NET type member.
    /// </summary>
    public class TypeMemberDocerNode
    {
      #region Fields
      /// <summary>
      /// The type of the node. This influences some options on the behavior of the program.
      /// and must be correctly set by the code that appends the node to the parent node.
      /// </summary>
      public TypeMemberDocerNodeType MemberType;
      /// <summary>
      /// The &lt;code&gt; element in the XML documentation, if any; otherwise empty.
      /// </summary>
      public string Code;
      /// <summary>
      /// The member name without surrounding qualifiers. Might be with index; this is the key for the node.
      /// </summary>
      public string Name;
      /// <summary>
      /// The DataType of the member, if any.
      /// </summary>
      public string DataType;
      /// <summary>
      /// If the node has any predefined custom attributes, it is either a string with a comma separated list of attributes, otherwise an empty string
      /// </summary>
      public String Attributes;
      public string DeclaringType;
      /// <summary>
      /// A list of all exceptions that are communicated, if any.
      /// </summary>
      public List<String> Exceptions = new List<string>();
      /// <summary>
      /// List of parameters if the type represents an function or method type.
      /// Only valid if it does so.
      /// </summary>
      public List<StringAssociation> Parameters = new List<StringAssociation>();
      /// <summary>
      /// Type of the return value if it represents a function or method type.
      /// Only valid if it does so.
      /// </summary>
      public string Returns;
      /// <summary>
      /// Additional information about the documented entity.
      /// </summary>
      public List<string> Remarks = new List<string>();
      /// <summary>
      /// Each item is an example on how to use the documented entity, written in C#.
      /// </summary>
      public List<string> Examples = new List<string>();
      /// <summary>
      /// The summary if any.
      /// </summary>
      public string Summary;
      /// <summary>
      /// The value defined for the type member.
      /// </summary>
      public string Value;
      /// <summary>
      /// The binding flags of the type member.
      /// </summary>
      public BindingFlags BindingFlags;
      #endregion
      #region Constructor
      private TypeMemberDocerNode()
      {
      }
      /// <summary>
      /// BindingFlags starts as none, so IsExported stays false until flags are assigned.
      /// </summary>
      public TypeMemberDocerNode(string name, TypeMemberDocerNodeType memberType)
      {
      Name = name;
      MemberType = memberType;
      }
      #endregion
      #region Properties
      /// <summary>
      /// Gets whether or not this node represents a public type member.
      /// Nodes that are non-public are ignored.
      /// </summary>
      public bool IsExported
      {
      get {
    // Only the Public bit counts; flags that were never set give false.
    if ((BindingFlags & BindingFlags.Public) == BindingFlags.Public) return(true);
        return (false);
      }
      }
      #endregion
      #region Methods
      /// <summary>
      /// Shortens each parameter type to its last name part, e.g. "M(System.String,System.Int32@)"
      /// gives "M(String, Int32 ByRef)".
      /// </summary>
      public static string UnqualifyParameters(string typeMemberName, bool ensureParentheses)
      {
      string[] memberQualifiers = typeMemberName.Split('(');
      // If there are no qualifiers
      if (memberQualifiers.Length == 1) { if (ensureParentheses) return(memberQualifiers[0] + "()"); else return(memberQualifiers[0]);}
      // The ')' stays on the last parameter, so it survives shortening and is not added again at
      // the end.
      string[] memberParameters = memberQualifiers[1].Split(',');
      string unqualifiedParameters = "";
      for (int index=0; index<memberParameters.Length; ++index)
      {
        // Parameters were split on ',' first, so a generic argument list with several types
        // spreads over several pieces, e.g. "System.Collections.Generic.List{System.String}" gives
        // "List{String}".
        if (memberParameters[index].Contains("{"))
        {
        // Separate in contained and containing instances
        string[] combinedTypes = memberParameters[index].Split('{');
        // We now iterate them as individual types and format them according to the normal rules
        for (int combinedIndex=0; combinedIndex<combinedTypes.Length; ++combinedIndex)
        {
          int periodIndex = combinedTypes[combinedIndex].LastIndexOf('.');
          if (periodIndex > 0 && periodIndex < combinedTypes[combinedIndex].Length-1) combinedTypes[combinedIndex] = combinedTypes[combinedIndex].Substring(periodIndex+1);
        }
        // Glue together without changing data
        memberParameters[index] = string.Join("{", combinedTypes);
        }
        int periodIndex2 = memberParameters[index].LastIndexOf('.');
        // A dot at the very start or end leaves the text as it is.
        if (periodIndex2 > 0 && periodIndex2 < memberParameters[index].Length-1) memberParameters[index] = memberParameters[index].Substring(periodIndex2+1);
        // '@' marks a by-reference parameter in documentation IDs and '&' in reflection names;
        // both become " ByRef".
        if (memberParameters[index].Contains("@") || memberParameters[index].Contains("&")) memberParameters[index] = memberParameters[index].Replace("@", " ByRef").Replace("&", " ByRef");
        // '+' separates nested types; only the innermost name is kept, e.g. "Outer+Inner" gives
        // "Inner".
        if (memberParameters[index].Contains("+"))
        {
          string[] nestedTypeParts = memberParameters[index].Split('+');
          memberParameters[index] = nestedTypeParts[nestedTypeParts.Length-1];
        }
        if (unqualifiedParameters != "") unqualifiedParameters += ", ";

        unqualifiedParameters += memberParameters[index].Trim();
      }
      // Adds ')' only when the last parameter did not already end with it.
      return(memberQualifiers[0] + "(" + unqualifiedParameters + (unqualifiedParameters.EndsWith(")")? "" : ")"));
      }
      /// <summary>
      /// Formats .NET member names for display: the qualifying context is made display friendly,
      /// generic placeholders are made readable and Item members are shown as indexers.
      /// </summary>
      /// <param name="typeMemberName">Qualified member name.</param>
      /// <param name="ensureParentheses">True value appends parentheses to names that do not end with one.</param>
      /// <returns>The display friendly member name.</returns>
      public static string ToDisplayFriendlyName(string typeMemberName, bool ensureParentheses)
      {
        // Everything before the last dot is the context and is formatted as a type name; the last
        // part is the member.
        if (string.IsNullOrEmpty(typeMemberName)) return (typeMemberName);
    string[] memberQualifiers = typeMemberName.Split('.');
      string memberContext = "";
    for (int index=0; index<memberQualifiers.Length-1; ++index)
    {
        if (memberContext != "") memberContext += ".";
      memberContext += memberQualifiers[index];
    }
    if (!string.IsNullOrEmpty(memberContext)) memberContext = DocerNode.ToDisplayFriendlyTypeName(memberContext);
        // Generic placeholders are HTML-escaped for page output. Only `0 after '{' or '(' and `0
        // to `5 after a comma are rewritten, all as a single T.
        string memberName = memberQualifiers[memberQualifiers.Length-1].Replace("{`0", "{&lt;T&gt;").Replace("(`0", "(&lt;T&gt;").
    Replace(",`0", ",&lt;T&gt;").Replace(",`1", ",&lt;T&gt;").Replace(",`2", ",&lt;T&gt;").Replace(",`3", ",&lt;T&gt;")
    .Replace(",`4", ",&lt;T&gt;").Replace(",`5", ",&lt;T&gt;");
    // Item[] methods as indexers
      if (memberName.StartsWith("Item("))  memberName = memberName.Replace("Item(", "Item[").Replace(")", "]");
      else // Make properties and fields look alike; makes easier search
      if (ensureParentheses && !memberName.EndsWith(")"))
        memberName += "()";
    return((string.IsNullOrEmpty(memberContext)? "" : memberContext + ".") + memberName);
      }
    private static List<string> GetNamePartsOfMethod(string displayName)
    {
      // Example results:  #ctor( { Width, Height } )
      if (string.IsNullOrEmpty(displayName)) return(new List<string>());

      // A name with more than one '(' gives no parameter entries.
      string[] nameParts = displayName.Split('(');
      string[] parameterParts = nameParts.Length == 2? nameParts[1].Split(',') : new string[0];
      List<string> matches = new List<string>();
      if (displayName.Contains("(")) matches.Add(nameParts[0]+"("); else matches.Add(nameParts[0]);
      for (int namePartIndex = 0; namePartIndex<parameterParts.Length; ++namePartIndex)
      {
        // '@' marks a by-reference parameter and is turned into a leading "ref ".
        if (parameterParts[namePartIndex].Contains("@")) parameterParts[namePartIndex] = "ref " + parameterParts[namePartIndex].Replace("@", "");
        matches.Add(parameterParts[namePartIndex]);
      }
      return(matches);
    }
    /// <summary>
    /// Calculates the display friendly string for a given name:
    /// <list>
    /// <item>Constructors are named after the type.</item>
    /// <item>By-reference parameters are marked with ref.</item>
    /// </list>
    /// </summary>
    /// <param name="text">Qualified member name.</param>
    /// <param name="elementName">Name of the parent element.</param>
    /// <param name="ensureParentheses">True value appends parentheses to names that do not end with one.</param>
    /// <returns>The display friendly name.</returns>
    public static string CalculateDisplayFriendlyName(string text, string elementName, bool ensureParentheses)
    {
      // Example results: Method(string, ref float, CustomClass[])
      string nameText = ToDisplayFriendlyName(text, ensureParentheses).Replace("#ctor", elementName);
      // Gives the name with its '(' first, then one entry per parameter, e.g. "M(Int32@,String)"
      // gives "M(", "ref Int32", "String)".
      List<string> nameParts = GetNamePartsOfMethod(nameText);
      nameText = "";
      if (nameParts.Count > 0)
      {
        for (int namePartIndex=0; namePartIndex<nameParts.Count; ++namePartIndex)
        {
          // Separators go only between parameters: the first entry already ends with '(' and the
          // last carries the ')', e.g. the entries above join to "M(ref Int32, String)".
          if (namePartIndex > 0 && namePartIndex < nameParts.Count-1) nameText += nameParts[namePartIndex] + ", "; else nameText += nameParts[namePartIndex];
        }
      }
      return (nameText);
    }
      /// <summary>
      /// Gets the member name as safe file name (e.g. exchanges slash or backslash with tilde). This name is not perfectly safe but works
      /// for most cases.
      /// </summary>
      /// <param name="creatorName">Friendly name for for the constructor.</param>
      /// <returns>A file system save name.</returns>
      public string GetSafeFileName(string creatorName)
      {
      // Slashes, backslashes and colons are replaced by a tilde; constructors are named after the given creator name.
      return(Name.Replace("/", "~").Replace("\\", "~").Replace(":", "~").Replace("#ctor", creatorName));
      }
      /// <summary>
      /// Gets the qualifying part of the declaring type, up to and including its last dot, e.g.
      /// "Demo.Math." for "Demo.Math.Calculator"; "" when it has none.
      /// </summary>
      /// <returns>The qualifying part of the declaring type.</returns>
      public string WriteBreadcrumb()
      {
      if (DeclaringType == null) return("");
      return(DeclaringType.Substring(0, DeclaringType.LastIndexOf('.') + 1));
      }
      /// <summary>
      /// Gets the visibility as text: "public" or "non-public", followed by " static" for a static
      /// member, e.g. "public static".
      /// </summary>
      /// <returns>The visibility text.</returns>
      public string BindingFlagsToDisplayString()
      {
      return((IsExported ? "public" : "non-public") + ((BindingFlags & BindingFlags.Static) == BindingFlags.Static ? " static" : ""));
      }
      #endregion
    } // end of class TypeMemberDocerNode
  }
