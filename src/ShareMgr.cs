using System.Collections.Generic;
using Core;
using Module.Hint;

/// <summary>
/// 分享：记录当前分享的配置id，分享成功后按配置列出奖励并弹出领奖框
/// </summary>
public class ShareMgr
{
    public class ShareAward
    {
        public string icon;
        public int count;
    }

    private static ShareMgr instance;

    public static ShareMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new ShareMgr();
        }
        return instance;
    }

    public int shareID;

    public List<ShareAward> shareAwardList = new List<ShareAward>();

    public void ShareSuccess()
    {
        shareAwardList.Clear();
        ShareData data = Singleton<DataMgr>.Inst.GetShareData(shareID);
        if (data == null)
        {
            return;
        }

        string[] info;
        string[] coinInfo = data.awardcoin.Split(';');
        for (int i = 0; i < coinInfo.Length; ++i)
        {
            info = coinInfo[i].Split(',');
            if (info.Length != 2)
                continue;
            ShareAward award = new ShareAward();
            switch (int.Parse(info[0]))
            {
                case 1:
                    award.icon = "jinbi";
                    break;
                case 2:
                    award.icon = "dianquan";
                    break;
                case 3:
                    award.icon = "xunzhang";
                    break;
            }
            award.count = int.Parse(info[1]);
            shareAwardList.Add(award);
        }

        string[] itemInfo = data.awarditem.Split(';');
        for (int i = 0; i < itemInfo.Length; ++i)
        {
            info = itemInfo[i].Split(',');
            if (info.Length != 2)
                continue;
            var item = Singleton<DataMgr>.Inst.GetItemData(int.Parse(info[0]));
            if (item == null)
                continue;
            ShareAward award = new ShareAward();
            award.icon = item.icon;
            award.count = int.Parse(info[1]);
            shareAwardList.Add(award);
        }

        MonSingleton<HintModule>.Inst.ShowAwardPopPanel(1);
    }
}
