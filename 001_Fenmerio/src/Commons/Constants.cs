/*
 * Defines five public string constants so that callers share one exact spelling of each
 * notification, news and navigation identifier.
 */
namespace Fenmerio.Commons
{
    public class Constants
    {

        public const string SEND_NOTIFICATION_TO_VIEW = "Send_Notification_To_View";
        public const string SEND_NEW_TO_VIEW = "Send_News_To_View";
        public const string SHOW_FIXED_NOTIFICATION = "Show_Fixed_Notification";
        public const string HIDE_FIXED_NOTIFICATION = "Hide_Fixed_Notification";
        public const string GO_TO_NEWS_PAGE = "Go_To_News_Page";
    }
}
