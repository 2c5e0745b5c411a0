using UnityEngine;

namespace brinezo
{
    /// <summary>
    /// Field order matters. The bridge sends these 11 strings in this exact order, so adding or
    /// reordering a field means updating that call too.
    /// </summary>
    public class RoleInfo
    {
        /// <summary>
        /// 1 特权
        /// 12 角色登录
        /// 13 角色升级
        /// 103 角色创建
        /// </summary>
        public string scene;
        /// <summary>
        /// 角色Id
        /// </summary>
        public string roleId;
        /// <summary>
        /// 角色名称
        /// </summary>
        public string roleName;
        /// <summary>
        /// 角色等级
        /// </summary>
        public string roleLevel;
        /// <summary>
        /// 区服Id
        /// </summary>
        public string serverId;
        /// <summary>
        /// 区服名称
        /// </summary>
        public string serverName;
        /// <summary>
        /// Vip等级
        /// </summary>
        public string vipLevel;
        /// <summary>
        /// 战力 
        /// </summary>
        public string power;
        /// <summary>
        /// 创角时间戳
        /// </summary>
        public string createTime;
        /// <summary>
        /// 角色绑定平台币余额，没有可传 0
        /// </summary>
        public string balance;
        /// <summary>
        /// 角色未绑定平台币余额，没有可传 0
        /// </summary>
        public string currency;
    }

    /// <summary>
    /// The 15 fields are sent positionally in this order. channel stays a string, so codes written
    /// with a leading zero such as "04" keep it.
    /// </summary>
    public class PayInfo
    {
        /// <summary>
        /// 商品id
        /// CP自行构造，方便CP区分出来充的是什么东西
        /// </summary>
        public string productId;
        /// <summary>
        /// 订单号
        /// </summary>
        public string orderId;
        /// <summary>
        /// 通知渠道：
        /// CP的区服
        /// 04代表OPPO
        /// 05代表小米
        /// 06代表vivo
        /// 7 代表华为
        /// 8 代表华为WAP
        /// 9 TapTap国内支付
        /// </summary>
        public string channel;
        /// <summary>
        /// 透传字段
        /// </summary>
        public string extraInfo;
        /// <summary>
        /// 商品名
        /// </summary>
        public string productName;
        /// <summary>
        /// 商品描述
        /// </summary>
        public string productDesc;
        /// <summary>
        /// 角色Id
        /// </summary>
        public string roleId;
        /// <summary>
        /// 角色名称
        /// </summary>
        public string roleName;
        /// <summary>
        /// 角色等级
        /// </summary>
        public string roleLevel;
        /// <summary>
        /// 区服Id
        /// </summary>
        public string serverId;
        /// <summary>
        /// 区服名称
        /// </summary>
        public string serverName;
        /// <summary>
        /// Vip等级
        /// </summary>
        public string vipLevel;
        /// <summary>
        /// 战力
        /// </summary>
        public string power;
        /// <summary>
        /// 角色绑定平台币余额 没有可传 0
        /// </summary>
        public string balance;
        /// <summary>
        /// 角色未绑定平台币余额 没有可传 0
        /// </summary>
        public string currency;
    }

    /// <summary>
    /// Carries only a message, and the demo just logs it.
    /// </summary>
    public class ErrorInfo
    {
        /// <summary>
        /// 错误信息
        /// </summary>
        public string msg;
    }

    /// <summary>
    /// Every field is a string, including the timestamp in time. Nothing on this side parses or
    /// checks vsign or time.
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// 用户id
        /// </summary>
        public string userId;
        /// <summary>
        /// 用户昵称
        /// </summary>
        public string userName;
        /// <summary>
        /// token,判断用户是否登录
        /// </summary>
        public string vsign;
        /// <summary>
        /// 时间戳，用CP的MD5秘钥和当前时间戳做验证
        /// </summary>
        public string time;
    }

    /// <summary>
    /// age and isAdult are only meaningful to the demo when isReal is true.
    /// </summary>
    public class RealNameStatusInfo
    {
        /// <summary>
        /// 实名状态
        /// </summary>
        public bool isReal;
        /// <summary>
        /// 成年状态
        /// </summary>
        public bool isAdult;
        /// <summary>
        /// 年龄
        /// </summary>
        public int age;
    }

    /// <summary>
    /// Used for both pay success and failure. Success reads orderId and productId; failure reads
    /// msg.
    /// </summary>
    public class PayCallBackInfo
    {
        /// <summary>
        /// 支付订单号
        /// </summary>
        public string orderId;
        /// <summary>
        /// 商品Id
        /// </summary>
        public string productId;
        /// <summary>
        /// 支付回调信息
        /// </summary>
        public string msg;
    }

    public class AdInfo
    {
        /// <summary>
        /// 广告消息
        /// </summary>
        public string msg;
        /// <summary>
        /// 广告mask
        /// </summary>
        public string placementId;
    }

    /// <summary>
    /// Returned on a successful download. The demo reads downloadAddress and filePath from it.
    /// </summary>
    public class ArchivesInfo
    {
        /// <summary>
        /// 文件下载地址
        /// </summary>
        public string downloadAddress;
        /// <summary>
        /// 文件路径
        /// </summary>
        public string filePath;
    }
}
