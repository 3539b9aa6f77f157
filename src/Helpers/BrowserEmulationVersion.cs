namespace ZENROVIK.Helpers
{
    public enum BrowserEmulationVersion
    {
        Default = 0,
        Version7 = 7000,
        Version8 = 8000,
        Version8Standards = 8888,
        Version9 = 9000,
        Version9Standards = 9999,
        Version10 = 10000,
        Version10Standards = 10001,
        Version11 = 11000,
        Version11Edge = 11001,
    }

    // Define two class GenericDelegate for generic delegate which only has one parameter and 
    // the other one was used for parameter is passed by reference.
    delegate T2 GenericDelegate<T1, T2>(T1 param);

    /// <summary>
    /// Both arguments pass by reference, so the callee's assignments to them are visible to the
    /// caller.
    /// </summary>
    delegate T3 GenericDelegate<T1, T2, T3>(ref T1 param1, ref T2 param2);
}
