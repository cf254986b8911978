/// <summary>
/// Veggyのステート。
/// </summary>
public enum State {
	/// <summary>
	/// 浮上。
	/// </summary>
	Floating,
	/// <summary>
	/// 潜水。
	/// </summary>
	Diving,
	/// <summary>
	/// 浮上中。
	/// </summary>
	Returning
}
