  namespace XamlDocer
  {
    /// <summary>
    /// A name associated with a value, such as a documented parameter and its description.
    /// </summary>
    public class StringAssociation
    {
      /// <summary>
      /// Constructor.
      /// </summary>
      /// <param name="name">The name.</param>
      /// <param name="value">The value associated with the name.</param>
      public StringAssociation(string name, string value)
      {
      Name = name;
      Value = value;
      }
      /// <summary>
      /// Gets the name.
      /// </summary>
      public string Name { get; }
      /// <summary>
      /// Gets the value associated with the name.
      /// </summary>
      public string Value { get; }
    }
  }
