/// <summary>
/// Single-player map kinds stored as bytes: normal 0, deep dig 1, time dig 2.
/// </summary>
public enum MapWorldType : byte { single_normal = 0, single_deep_dig = 1, single_time_dig = 2 };
