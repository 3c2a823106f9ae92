/*
 * Round-trips generated protocol messages through the Serializer model and checks what survives:
 * nested and repeated fields, optional fields with their Specified flags, and 64-bit values. A
 * read or write of an enum number outside its members is expected to throw ProtoException.
 */
using System.IO;
using Ocean.Proto;
using ProtoException = ProtoBuf.ProtoException;
using Xunit;

public class ProtoTests
{
    /// <summary>
    /// One model instance is shared by every test here.
    /// </summary>
    static readonly Serializer Model = new Serializer();

    /// <summary>
    /// Writes the message to a memory stream, rewinds it, and reads back a fresh object of the same
    /// type.
    /// </summary>
    static T RoundTrip<T>(T message)
    {
        var stream = new MemoryStream();
        Model.Serialize(stream, message);
        // Without the rewind, the read would start at the end of the stream and find nothing.
        stream.Position = 0;
        return (T)Model.Deserialize(stream, null, typeof(T));
    }

    [Fact]
    public void NestedRepeatedAndOptionalFieldsRoundTrip()
    {
        var info = new ArenaInfo();
        var team = new ArenaInfo.Team();
        team.players.Add(new ArenaInfo.Player { user_id = 7, name = "Anne", ship = 100001 });
        team.players.Add(new ArenaInfo.Player { user_id = 8, name = "Mary" });
        info.teams.Add(team);
        // An empty team is still sent as an element, so the count stays 2.
        info.teams.Add(new ArenaInfo.Team());
        var back = RoundTrip(info);
        Assert.Equal(2, back.teams.Count);
        Assert.Equal(new[] { "Anne", "Mary" }, back.teams[0].players.ConvertAll(p => p.name));
        Assert.Equal(100001u, back.teams[0].players[0].ship);

        var phys = RoundTrip(new PhysUpdate { object_id = 3, orientation = 1.5f, timestamp = 42 });
        // Only fields that were set come back with their Specified flag true; throttle was never
        // set, so its flag stays false.
        Assert.True(phys.timestampSpecified);
        Assert.Equal(42u, phys.timestamp);
        Assert.False(phys.throttleSpecified);
        Assert.Equal(1.5f, phys.orientation);
    }

    [Fact]
    public void SerializerTwoMessagesRoundTrip()
    {
        var crew = new Crew();
        var member = new CrewMember { id = 1, level = 3, training_finishes_at = 900 };
        member.talents.AddRange(new uint[] { 4, 5 });
        crew.members.Add(member);
        crew.members.Add(new CrewMember { id = 2 });
        var back = RoundTrip(crew);
        Assert.Equal(2, back.members.Count);
        Assert.True(back.members[0].training_finishes_atSpecified);
        Assert.Equal(900u, back.members[0].training_finishes_at);
        Assert.Equal(new uint[] { 4, 5 }, back.members[0].talents);
        Assert.False(back.members[1].training_finishes_atSpecified);

        var failed = RoundTrip(new ClaimOfferFailed { Group = 0x0102030405060708UL, messagesequence = 9 });
        Assert.Equal(0x0102030405060708UL, failed.Group);
    }

    [Fact]
    public void UnknownEnumNumberFailsTheRead()
    {
        // field 1 (reason), varint 7: SessionEnded.Reason has no member 7
        var stream = new MemoryStream(new byte[] { 0x08, 0x07 });
        Assert.Throws<ProtoException>(() => Model.Deserialize(stream, null, typeof(SessionEnded)));
        // Writing the same out-of-range value also ends in ProtoException somewhere in the round
        // trip.
        Assert.Throws<ProtoException>(() => RoundTrip(new SessionEnded { reason = (SessionEnded.Reason)7 }));
    }
}
