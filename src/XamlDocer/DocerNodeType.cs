  namespace XamlDocer
  {
    /// <summary>
    /// The kind of a <see cref="DocerNode"/> in the syntax tree.
    /// </summary>
    public enum DocerNodeType
    {
      /// <summary>
      /// A node that is not known to be a namespace or type. A root of this kind takes over any
      /// lookup of another kind, which is then resolved beneath it.
      /// </summary>
      Unknown,
      /// <summary>
      /// The root node of the reflected assembly. It shares Unknown's value, so lookups of
      /// namespaces and types reach beneath the assembly root.
      /// </summary>
      Assembly = Unknown,
      /// <summary>
      /// A namespace, or a part of a qualified name before the last dot.
      /// </summary>
      Namespace,
      /// <summary>
      /// A type: class, struct, interface, enum or delegate.
      /// </summary>
      Type
    }
  }
