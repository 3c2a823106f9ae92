/*
 * Numbers the actions an effect proc can take in the nested Action enum, 0 to 18 with no gaps;
 * wire fields this contract doesn't declare are kept in the extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"EffectsProcAction")]
    public partial class EffectsProcAction : global::ProtoBuf.IExtensible
    {
        // Other names the code uses for a value are aliases of its first name.
        public enum Action
        {
            FireProjectileAndForget = 0,
            /// <summary>
            /// Projectile equals 0 like FireProjectileAndForget, so the two compare equal, can't
            /// both be case labels in one switch, and ToString on 0 may return either name.
            /// </summary>
            Projectile = FireProjectileAndForget,
            SwitchBoatImpulseValue = 1,
            ProjectileOnLifetime = 2,
            BoatImpulseFixedDuration = 3,
            IndividualBoatImpulseOngoing = 4,
            IndividualBoatImpulseFixedDuration = 5,
            IndividualBoatImpulseOnCollision = 6,
            IndividualBuffFixedDuration = 7,
            IndividualBuffOnCollision = 8,
            SeetheProjectile = 9,
            DeliveryProjectile = 10,
            SeetheFloatingFiance = 11,
            DeliveryFloatingFiance = 12,
            DeliveryGasCloudVolatile = 13,
            DeliveryGasCloudHonest = 14,
            DeliveryEntryTrace = 15,
            ProjectileOnCollisionTorpedo = 16,
            ProjectileOnCollisionShield = 17,
            ProjectileOnCollisionOthers = 18,
        }

        /// <summary>
        /// Created only when GetExtensionObject is called with createIfMissing true; it stays null
        /// for messages that carried no unknown fields.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
