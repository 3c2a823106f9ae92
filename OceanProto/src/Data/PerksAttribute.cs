/*
 * Numbers the attributes a perk can change in the nested Attribute enum, 0 to 27 with no gaps,
 * most with alias spellings sharing the first name's value; unknown wire fields are kept in the
 * extension store.
 */
namespace Ocean.Data
{
    [global::ProtoBuf.ProtoContract(Name = @"PerksAttribute")]
    public partial class PerksAttribute : global::ProtoBuf.IExtensible
    {
        // Other names the code uses for a value are aliases of its first name.
        public enum Attribute
        {
            /// <summary>
            /// Cooldown, SkillCooldown, Frequency and unit_amount are one value, 0, which is also
            /// what an unset Attribute field reads as.
            /// </summary>
            Cooldown = 0,
            SkillCooldown = Cooldown,
            Frequency = Cooldown,
            unit_amount = Cooldown,
            ProjectileRange = 1,
            SkillMaxRange = ProjectileRange,
            ProjectileSpeed = 2,
            SkillProjectileSpeed = ProjectileSpeed,
            ProjectileCount = 3,
            SkillProjectileCount = ProjectileCount,
            ProjectileHealth = 4,
            ProjectileDamage = 5,
            Critical = 6,
            /// <summary>
            /// damage and Damage differ only in case and are both 7, so parsing either spelling
            /// gives the same value, while a case-sensitive parse of DAMAGE finds neither.
            /// </summary>
            Damage = 7,
            damage = Damage,
            MainFunction = Damage,
            StatValue = Damage,
            Speed = 8,
            ShipSpeed = Speed,
            SPEED = Speed,
            ATTR_SHIP_SPEED = Speed,
            /// <summary>
            /// Health has four aliases, HealthMax among them; a stored HealthMax reads back as 9
            /// and ToString may give any of the five names, so compare values, not names.
            /// </summary>
            Health = 9,
            ShipHP = Health,
            HealthMax = Health,
            HEALTH = Health,
            ATTR_SHIP_HEALTH = Health,
            Agility = 10,
            ShipAgility = Agility,
            AgilityShip = Agility,
            RUDDER = Agility,
            ATTR_SHIP_AGILITY = Agility,
            TurretAgility = 11,
            ShipRotationSpeed = TurretAgility,
            AgilityTurret = TurretAgility,
            TURRET_FIRING_ARC = TurretAgility,
            ATTR_SHIP_AGILITY_TURRET = TurretAgility,
            Defence = 12,
            ATTR_SHIP_SHADOW_ARMOUR = Defence,
            TorpedoSpeed = 13,
            TorpedoTimeout = 14,
            Spread = 15,
            ViewingAngle = 16,
            SkillPower = 17,
            StatShieldTargets = 18,
            StatShieldDuration = 19,
            EnergyMax = 20,
            EnergyCharge = 21,
            BatteryToHullRatio = 22,
            BatteryRatioUponKill = 23,
            HullRatioUponKill = 24,
            DrainRatioWhenAttacking = 25,
            ShieldDamageMitigation = 26,
            Antispam = 27,
        }

        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
        }
    }
}
