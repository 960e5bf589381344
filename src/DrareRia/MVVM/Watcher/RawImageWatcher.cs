using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace DrareRia.MVVM.Watcher
{
    [RequireComponent(typeof(RawImage))]
    public class RawImageWatcher : ComponentWatcher<RawImage>, INotifyModelChanged<string>
    {
        bool shouldRelease_;
        /// <summary>
        /// The latest load: only its texture is shown.
        /// </summary>
        AsyncOperationHandle<Texture> loading_;

        public void OnModelChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                loading_ = default;
                ReleaseAsset();
                Target.texture = default;
                return;
            }

            // value is an Addressables address. Empty clears the texture.
            loading_ = Addressables.LoadAssetAsync<Texture>(value);
            loading_.Completed += OnLoadTextureCompleted;
        }

        void OnLoadTextureCompleted(AsyncOperationHandle<Texture> handle)
        {
            // A failed load keeps the current texture and releases its handle.
            if (handle.Status != AsyncOperationStatus.Succeeded)
            {
                Addressables.Release(handle);
                return;
            }

            // Unity's bool check is false once this component is destroyed, and a load that a
            // later change overtook is not shown. The result is then released immediately.
            if (this && handle.Equals(loading_))
            {
                ReleaseAsset();
                Target.texture = handle.Result;
                shouldRelease_ = true;
            }
            else
            {
                Addressables.Release(handle.Result);
            }
        }

        void ReleaseAsset()
        {
            // Only textures loaded here are released, never an editor-assigned one before the
            // first load.
            if (shouldRelease_ && Target.texture)
            {
                Addressables.Release(Target.texture);
            }
        }

        void OnDestroy()
        {
            ReleaseAsset();
        }
    }
}
