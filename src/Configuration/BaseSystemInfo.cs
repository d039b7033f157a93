using System;

namespace TELNERA.Configuration
{
    /// <summary>
    /// 系统Config属性集合
    /// </summary>
    public class BaseSystemInfo
    {
        /// <summary>
        /// 配置来源
        /// </summary>
        public static ConfigurationCategory ConfigurationFrom = ConfigurationCategory.UserConfig;
        /// <summary>
        /// 权限范围控制
        /// </summary>
        public static bool UsePermissionScope = false;
        /// <summary>
        /// 境域控制
        /// </summary>
        public static bool UseLicensedPermission = false;
        /// <summary>
        /// 个人控制
        /// </summary>
        public static bool UseUserPermission = false;
        /// <summary>
        /// 模块控制
        /// </summary>
        public static bool UseModulePermission = false;
        /// <summary>
        /// 列表权限控制
        /// </summary>
        public static bool UseTableColumnsPermission = false;
        /// <summary>
        /// 当前语言
        /// </summary>
        public static string CurrentLanguage = "zh-CN";
        /// <summary>
        /// 当期主题，Aero、Professional、Office2007、WindowsXP
        /// </summary>
        public static string Themes = String.Empty;
        /// <summary>
        /// 软件名称
        /// </summary>
        public static string SoftName = String.Empty;
        /// <summary>
        /// 软件全名
        /// </summary>
        public static string SoftFullName = String.Empty;
        /// <summary>
        /// 根目录
        /// </summary>
        public static string RootMenuCode = String.Empty;
        /// <summary>
        /// 启动路径
        /// </summary>
        public static string StartupPath = String.Empty;
        /// <summary>
        /// 用户中心数据库连接字符串
        /// </summary>
        public static string UserCenterDbConnectionString = String.Empty;
        /// <summary>
        /// 用户中心数据库连接
        /// </summary>
        public static string UserCenterDbConnection = String.Empty;
        /// <summary>
        /// 业务数据库连接字符串
        /// </summary>
        public static string BusinessDbConnectionString = String.Empty;
        /// <summary>
        /// 业务数据库驱动名称（ADO.NET 提供程序固定名称）
        /// </summary>
        public static string BusinessDbProviderName = String.Empty;
        /// <summary>
        /// 业务数据库连接
        /// </summary>
        public static string BusinessDbConnection = String.Empty;
        /// <summary>
        /// 时间格式
        /// </summary>
        public static string TimeFormat = "HH:mm:ss";
        /// <summary>
        /// 日期格式
        /// </summary>
        public static string DateFormat = "yyyy-MM-dd";
        /// <summary>
        /// 日期时间格式
        /// </summary>
        public static string DateTimeFormat = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// 密码加密
        /// </summary>
        public static bool EncryptPassword = false;
        /// <summary>
        /// 加密保存用户登陆配置信息（数据库连接）
        /// </summary>
        public static bool EncryptDbConnection = false;
        /// <summary>
        /// 是否允许用户账户为空
        /// </summary>
        public static bool AllowNullPassword = false;
        /// <summary>
        /// 记住密码
        /// </summary>
        public static bool RememberPassword = true;
        /// <summary>
        /// 自动登录
        /// </summary>
        public static bool AutoLogOn = false;
        /// <summary>
        /// 是否记录异常日志
        /// </summary>
        public static bool LogException = true;
        /// <summary>
        /// 是否记录sql语句
        /// </summary>
        public static bool LogSQL = false;
        /// <summary>
        /// 是否记录事件日志
        /// </summary>
        public static bool EventLog = false;
        /// <summary>
        /// 匹配大小写
        /// </summary>
        public static bool MatchCase = true;
        /// <summary>
        /// 是否计算用户访问
        /// </summary>
        public static bool UpdateVisit = true;
        /// <summary>
        /// 在线检查
        /// </summary>
        public static int OnLineTimeOut = 3;
        /// <summary>
        /// 在线人数
        /// </summary>
        public static int OnLineLimit = 0;
        /// <summary>
        /// 检查在线
        /// </summary>
        public static bool CheckOnLine = false;
        /// <summary>
        /// 检查网卡
        /// </summary>
        public static bool CheckMACAddress = false;
        /// <summary>
        /// 检查IP
        /// </summary>
        public static bool CheckIPAddress = false;
        /// <summary>
        /// 检查在线限制
        /// </summary>
        public static bool CheckOnLineLimit = false;
        /// <summary>
        /// 无需等待多少次
        /// </summary>
        public static int LockNoWaitCount = 5;
        /// <summary>
        /// 无需等待延时多长时间
        /// </summary>
        public static int LockNoWaitTickMilliSeconds = 30;
    }
}
