namespace E
{
    /// <summary>
    /// 资源加载完成
    /// </summary>
    /// <param name="loader"></param>
    public delegate void LoadingCompleteDelegate(AssetLoader loader);
}
