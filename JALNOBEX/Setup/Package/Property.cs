namespace JALNOBEX.Setup.Package {
  /// <summary>
  /// Represents a windows installer property definition
  /// </summary>
  public class Property {

    /// <summary>
    /// Gets the property name
    /// </summary>
    public string Name { get; private set; }

    /// <summary>
    /// Gets the property value
    /// </summary>
    public string Value { get; private set; }

    /// <summary>
    /// Initializes a new instance of the Property class with name and value
    /// </summary>
    /// <param name="name">Name of this property</param>
    /// <param name="value">Value of this property</param>
    public Property(string name, string value) {
      // Neither value is checked; a null Name makes Fill throw when it lowercases it.
      this.Name = name;
      this.Value = value;
    }
  }
}
