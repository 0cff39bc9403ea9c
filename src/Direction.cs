/// <summary>
/// Lists three direction values, right, up and forward, carrying no data.
/// </summary>
public enum Direction {
  Right,
  Up,
  Forward
}
