namespace Plugin
{
    public static class Consts
    {
        #region PluginLicense

        /// <summary>
        /// Идентификатор лицензии плагина
        /// </summary>
        public const int PluginLicenseModuleId = 21016318;

        #endregion
        
        #region Sentry
        
        /// <summary>
        /// Sentry (Глитчтип) ключ
        /// </summary>
        public const string SentryDsn = "https://public_key@sentry.example/1";
        
        #endregion
        
        #region Logging
        
        /// <summary>
        /// Elk url ключ
        /// </summary>
        public const string ElkUrl = "https://logs.example";
 
        /// <summary>
        /// Версия плагина
        /// </summary>
        public const string ReleaseVersion = "10.10.15";
        
        /// <summary>
        /// Окружение плагина (dev, uat, prod)
        /// </summary>
        public const string ReleaseType = "dev";

        /// <summary>
        /// Название проекта
        /// </summary>
        public const string ProjectName = "iiko-sailplay";
        
        /// <summary>
        /// Название репа
        /// </summary>
        public const string SourceName = "plugin";

        
        /// <summary>
        /// Фильтр логов Название плагина
        /// </summary>
        public const string PluginName = "Plugin.SailPlayPlugin";
        
        #endregion
    }
}
