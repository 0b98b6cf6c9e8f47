/*
 * Dialog controller contract: Show with DialogData, Hide, a write-only hide callback, the UIBase
 * in win, and the dialog name.
 */
namespace galbeno.ui.ctrl
{
    public interface IUIController
    {
        UIBase win { get; }
        void Show(DialogData data);
        Callback<IUIController> OnHideCallback { set; }
        void Hide();
        string GetDilogName();
        DialogData Data { get; }
    }
}
