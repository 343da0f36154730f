namespace E
{
    /// <summary>
    /// 加载失败
    /// </summary>
    /// <param name="loader"></param>
    public delegate void LoadingFailedDelegate(AssetLoader loader);
}
