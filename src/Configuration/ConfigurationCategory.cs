namespace TELNERA.Configuration
{
    /// <summary>
    /// 配置来源枚举
    /// </summary>
    public enum ConfigurationCategory
    {
        UserConfig
    }
}
