/*
 * A complaint form with three text inputs and four buttons, all handled by one OnButtonClick. Each
 * time the panel shows, the inputs are cleared and the two contact labels are refilled from
 * SystemCaller. Back and the two contact buttons clear IsClickMainPanelBtn and hide the panel, and
 * the contact buttons then open another UI through SystemCaller. Send needs all three fields
 * filled, submits them to ActivityOnlineCtl, then reports the action and hides only when the
 * callback's flag is true.
 */
using UnityEngine;
using JsonFx.Json;
using UGUI;

public class RCComplaintPanel : UIBoxBase
{
    private UIButton mBtnSend;
    private UIButton mBtnBack;
    private UIButton mBtnQQ;
    private UIButton mBtnPhone;

    private UnityEngine.UI.InputField mInputMsg;
    private UnityEngine.UI.InputField mInputPhone;
    private UnityEngine.UI.InputField mInputName;

	private UIText mQQNumber;
	private UIText mPhoneNumber;

    protected override void OnCreate()
    {
        mBtnSend = GetElement<UIButton>("Content/BtnSend");
        mBtnSend.OnBindEventClick(OnButtonClick);

        mBtnBack = GetElement<UIButton>("Content/BtnBack");
        mBtnBack.OnBindEventClick(OnButtonClick);

        mBtnQQ = GetElement<UIButton>("Content/BtnQQ");
        mBtnQQ.OnBindEventClick(OnButtonClick);

        mBtnPhone = GetElement<UIButton>("Content/BtnPhone");
        mBtnPhone.OnBindEventClick(OnButtonClick);

		mQQNumber = GetElement<UIText>("Content/QQNumber");
		mPhoneNumber = GetElement<UIText>("Content/PhoneNumber");

        // The inputs are taken as Unity InputField components through FindChild, not through
        // GetElement like the buttons and labels.
        mInputMsg = transform.FindChild("Content/InputMsg").GetComponent<UnityEngine.UI.InputField>();
        mInputPhone = transform.FindChild("Content/InputPhone").GetComponent<UnityEngine.UI.InputField>();
        mInputName = transform.FindChild("Content/InputName").GetComponent<UnityEngine.UI.InputField>();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // Because clearing happens on every show, text typed before the panel was hidden is never
        // kept for the next opening.
        ResetContent();

		mQQNumber.SetText("客服QQ：" + SingletonNoMono<SystemCaller>.Instance.TouShuQQNumber());
		mPhoneNumber.SetText("客服电话：" + SingletonNoMono<SystemCaller>.Instance.TouShuPhoneNumber());
    }

    void ResetContent()
    {
        mInputMsg.text = string.Empty;
        mInputPhone.text = string.Empty;
        mInputName.text = string.Empty;
    }

    protected override void OnButtonClick(GameObject go)
    {
        if (go == mBtnBack.gameObject)
        {
            SEHGameData.Instance.IsClickMainPanelBtn = false;
            Hide();
        }
        else if (go == mBtnQQ.gameObject)
        {
            SEHGameData.Instance.IsClickMainPanelBtn = false;
            Hide();
            SingletonNoMono<SystemCaller>.Instance.TouShuQQUI_Show();
        }
        else if (go == mBtnPhone.gameObject)
        {
            SEHGameData.Instance.IsClickMainPanelBtn = false;
            Hide();
            SingletonNoMono<SystemCaller>.Instance.TouShuPhoneUI_Show();
        }
        else if (go == mBtnSend.gameObject)
        {
            // The check is only against string.Empty, so a field holding just spaces passes it.
            if (mInputMsg.text == string.Empty || mInputPhone.text == string.Empty || mInputName.text == string.Empty)
            {
                UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "请将内容填写完整");
            }
            else
            {
                // 提交联系人信息
                MonoSingleton<ActivityOnlineCtl>.Instance.TouShuContextInfo(mInputPhone.text, mInputName.text, mInputMsg.text);
                // 告知服务器，玩家存在投诉操作
                MonoSingleton<ActivityOnlineCtl>.Instance.TouShuAction(flag =>
                {
                    // On false the panel stays open with the typed text kept, so Send can be
                    // pressed again; the contact info has already been submitted by that point.
                    if(flag)
                    {
                        Hide();
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "已收到投诉,谢谢您的反馈,我们将尽快回复");
                    }
                    else
                    {
                        UIManager.Instance.ShowTip(null, null, EnumDataDef.TipType.Confirm, "网络异常,请稍后再试");
                    }
                });
            }
        }
    }
}
