/// <summary>
/// What is i script/scripts
/// </summary>
public enum CSVData { None, WorldTypes, Global = 20, Diggers, Actions, Rewards, Daily};
