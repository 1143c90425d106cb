// Stand-in for the build's hidden string table: the strings stay hidden, so every lookup gives default(T).
public static class Module
{
    public static T r<T>(uint key)
    {
        return default(T);
    }

    public static T s<T>(uint key)
    {
        return default(T);
    }

    public static T u<T>(uint key)
    {
        return default(T);
    }
}
