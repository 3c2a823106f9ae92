/*
 * Converts a ship's physics state to and from a little-endian byte layout. The layout has a fixed
 * 29-byte head, followed by optional velocity (8 bytes) and angular velocity (4 bytes). The flags
 * byte at offset 8 records which optional parts follow, so decode must read them in the same order
 * that encode writes them.
 */
using System;
using System.Buffers.Binary;

namespace custom_proto
{
    // Little-endian: ship, frame (u32), flags (u8: 1 velocity, 2 angular velocity), position x/y,
    // orientation, turret orientation, turret pitch (f32), then velocity direction/magnitude and
    // angular velocity (f32) when flagged.
    public class ShipPhysUpdate : Message
    {
        public struct Velocity
        {
            public float direction;
            public float magnitude;
        }

        public uint ship;
        public uint frame_TEMP_TODO_REMOVE;
        public UnityEngine.Vector2 position;
        public float orientation;
        public Velocity? velocity;
        public float? angular_velocity;
        public float turret_orientation;
        public float turret_pitch;

        public override void decode(byte[] buf, int offset, int len)
        {
            var s = new ReadOnlySpan<byte>(buf, offset, len);
            ship = BinaryPrimitives.ReadUInt32LittleEndian(s);
            frame_TEMP_TODO_REMOVE = BinaryPrimitives.ReadUInt32LittleEndian(s.Slice(4));
            byte flags = s[8];
            position = new UnityEngine.Vector2(F(s, 9), F(s, 13));
            orientation = F(s, 17);
            turret_orientation = F(s, 21);
            turret_pitch = F(s, 25);
            // Optional fields start at offset 29. Reading velocity moves p past it, so angular
            // velocity sits at 29 without velocity and at 37 with it.
            int p = 29;
            velocity = null;
            if ((flags & 1) != 0)
            {
                velocity = new Velocity { direction = F(s, p), magnitude = F(s, p + 4) };
                p += 8;
            }
            angular_velocity = (flags & 2) != 0 ? F(s, p) : (float?)null;
        }

        public override int encode(byte[] buf, int offset)
        {
            // The span runs to the end of buf, so buf needs room for up to 41 bytes past offset.
            var s = new Span<byte>(buf, offset, buf.Length - offset);
            BinaryPrimitives.WriteUInt32LittleEndian(s, ship);
            BinaryPrimitives.WriteUInt32LittleEndian(s.Slice(4), frame_TEMP_TODO_REMOVE);
            // Each flag bit is set only when its nullable holds a value. For example, angular
            // velocity alone gives flags 2.
            s[8] = (byte)((velocity.HasValue ? 1 : 0) | (angular_velocity.HasValue ? 2 : 0));
            BinaryPrimitives.WriteSingleLittleEndian(s.Slice(9), position.x);
            BinaryPrimitives.WriteSingleLittleEndian(s.Slice(13), position.y);
            BinaryPrimitives.WriteSingleLittleEndian(s.Slice(17), orientation);
            BinaryPrimitives.WriteSingleLittleEndian(s.Slice(21), turret_orientation);
            BinaryPrimitives.WriteSingleLittleEndian(s.Slice(25), turret_pitch);
            int p = 29;
            if (velocity.HasValue)
            {
                BinaryPrimitives.WriteSingleLittleEndian(s.Slice(p), velocity.Value.direction);
                BinaryPrimitives.WriteSingleLittleEndian(s.Slice(p + 4), velocity.Value.magnitude);
                p += 8;
            }
            if (angular_velocity.HasValue)
            {
                BinaryPrimitives.WriteSingleLittleEndian(s.Slice(p), angular_velocity.Value);
                p += 4;
            }
            // p is the length written: 29 with no optional parts, 33 with angular velocity only,
            // 37 with velocity only, or 41 with both.
            return p;
        }

        /// <summary>
        /// Reads a little-endian f32 starting at byte offset at.
        /// </summary>
        static float F(ReadOnlySpan<byte> s, int at)
        {
            return BinaryPrimitives.ReadSingleLittleEndian(s.Slice(at));
        }
    }
}
