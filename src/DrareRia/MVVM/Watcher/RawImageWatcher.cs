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

        public void OnModelChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                ReleaseAsset();
                Target.texture = default;
                return;
            }

            // value is an Addressables address. Empty clears the texture.
            Addressables.LoadAssetAsync<Texture>(value).Completed += OnLoadTextureCompleted;
        }

        void OnLoadTextureCompleted(AsyncOperationHandle<Texture> handle)
        {
            // A failed load keeps the current texture.
            if (handle.Status != AsyncOperationStatus.Succeeded) return;

            // Unity's bool check is false once this component is destroyed, and the result is then
            // released immediately.
            if (this)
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
