/// <summary>
/// The objectives: QueryDisplay's queue of lines, drawn where "Text Display" is.
/// </summary>
public class TextDisplay : LineDisplay {
	protected override string displayName { get { return "Text Display"; } }
}
