using Core.Panel;
using UnityEngine;

namespace Module.Room
{
    public partial class RoomModule
    {
        /// <summary>
        /// 清除进房间的过场：隐藏房间预览，释放渲染目标，解开返回锁
        /// </summary>
        private void ClearCutSceneAnim()
        {
            PanelMgr.BackLock = false;

            if (mRoomPreviewRoot != null)
            {
                foreach (Transform preview in mRoomPreviewRoot.transform)
                {
                    Camera camera = preview.GetComponentInChildren<Camera>();
                    if (camera != null)
                    {
                        camera.targetTexture = null;
                    }
                    preview.gameObject.SetActive(false);
                }
            }
            RenderTexture.active = null;

            if (mUiTextureMatria != null)
            {
                mUiTextureMatria.mainTexture = null;
            }

            if (UICamera.current != null)
            {
                UICamera.current.enabled = true;
            }
        }
    }
}
