// Unity's .NET profile has no vector types in System.Numerics, so files importing both it (for
// BigInteger) and UnityEngine mean Unity's.
global using Vector2 = UnityEngine.Vector2;
global using Vector3 = UnityEngine.Vector3;
global using Quaternion = UnityEngine.Quaternion;
