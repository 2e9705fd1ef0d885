/// <summary>
/// Message callback types, one with no arguments and one with a typed Parameter.
/// </summary>
public delegate void CyMessageDelegate();
public delegate void CyMessageDelegate<T>(T Parameter);
