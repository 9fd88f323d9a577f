/*
 * Shared constant capping the number of terminal image advertisements.
 */
namespace EvroRel.Common
{
    public static class myDefine
    {
        /// <summary>
        /// 终端图片广告张数
        /// </summary>
        public const int MAX_ADVERTISING_NUM = 3;
    }
}
