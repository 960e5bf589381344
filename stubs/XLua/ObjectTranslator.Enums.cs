// Stand-in for the enum pushers of XLua's ObjectTranslator that the generated wraps call.
using System;

namespace XLua
{
    /// <summary>
    /// One pusher per enum with a wrap: the value goes to Lua as its userdata, like PushAny.
    /// </summary>
    public partial class ObjectTranslator
    {
        /// <summary>
        /// Every pusher here just forwards to PushAny; XLua's generated pushers instead pack the
        /// value into a userdata of the enum's type and reuse one cached userdata per value.
        /// </summary>
        public void PushBattleRecordRecordType(IntPtr L, BattleRecord.RecordType val)
        {
            PushAny(L, val);
        }

        public void PushChannelType(IntPtr L, ChannelType val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineAddressableAssetsAddressablesMergeMode(IntPtr L, UnityEngine.AddressableAssets.Addressables.MergeMode val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineAddressableAssetsAddressablesPlatform(IntPtr L, UnityEngine.AddressableAssets.AddressablesPlatform val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineColorGamut(IntPtr L, UnityEngine.ColorGamut val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineColorSpace(IntPtr L, UnityEngine.ColorSpace val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineComputeBufferType(IntPtr L, UnityEngine.ComputeBufferType val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineCubemapFace(IntPtr L, UnityEngine.CubemapFace val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineLightRenderMode(IntPtr L, UnityEngine.LightRenderMode val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineLightmapBakeType(IntPtr L, UnityEngine.LightmapBakeType val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineMeshTopology(IntPtr L, UnityEngine.MeshTopology val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineMixedLightingMode(IntPtr L, UnityEngine.MixedLightingMode val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineNPOTSupport(IntPtr L, UnityEngine.NPOTSupport val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineRenderingGraphicsDeviceType(IntPtr L, UnityEngine.Rendering.GraphicsDeviceType val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineResourceManagementAsyncOperationsAsyncOperationStatus(IntPtr L, UnityEngine.ResourceManagement.AsyncOperations.AsyncOperationStatus val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineSkinQuality(IntPtr L, UnityEngine.SkinQuality val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineStereoTargetEyeMask(IntPtr L, UnityEngine.StereoTargetEyeMask val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineTextureFormat(IntPtr L, UnityEngine.TextureFormat val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineTransparencySortMode(IntPtr L, UnityEngine.TransparencySortMode val)
        {
            PushAny(L, val);
        }
    }
}
