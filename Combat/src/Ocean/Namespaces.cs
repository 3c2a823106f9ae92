// Namespaces that files import although they use no type of their own from them:
// SailCameraController, ShipFollower, CameraShaker; Effect, StatusBarPlayerIndicator; Turret;
// AudioSettings, Aiming.
namespace Ocean.Framework { }
namespace Ocean.SceneAsset { }
namespace Ocean.Combat.Skills { }
namespace Ocean.Serialize { }
