  namespace XamlDocer
  {
    /// <summary>
    /// The kind of a <see cref="TypeMemberDocerNode"/>.
    /// </summary>
    public enum TypeMemberDocerNodeType
    {
      /// <summary>
      /// A field or an enum value.
      /// </summary>
      Field,
      /// <summary>
      /// A property.
      /// </summary>
      Property,
      /// <summary>
      /// A method.
      /// </summary>
      Method,
      /// <summary>
      /// A constructor.
      /// </summary>
      Constructor,
      /// <summary>
      /// An event.
      /// </summary>
      Event
    }
  }
