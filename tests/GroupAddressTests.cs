/*
 * Checks GroupAddress packing: Repr holds the group type in the top 16 bits and the id in the low
 * 48, and clique ids have a tighter limit.
 */
using System;
using System.Linq;
using Ocean.Data;
using Xunit;

public class GroupAddressTests
{
    [Fact]
    public void TypeTakesTheTop16BitsAndIdTheLow48()
    {
        var clique = new GroupAddress(Group.Type.CLIQUE, 5);
        Assert.Equal(0x0001000000000005UL, clique.Repr);
        Assert.Equal(5u, clique.GetUserId());
        var guild = GroupAddress.FromRepr(0x0002FFFFFFFFFFFFUL);
        Assert.Equal((Group.Type.GUILD, 0xFFFFFFFFFFFFUL), (guild.Type, guild.Id));
        Assert.Throws<InvalidOperationException>(() => guild.GetUserId());

        var user = new GroupAddress(Group.Type.USER, 0xFFFFFFFFFFFF);
        var clique4 = new GroupAddress(Group.Type.CLIQUE, 4);
        // Addresses sort by type, then by id: the USER address comes first despite its largest id,
        // and clique 4 comes before clique 5.
        Assert.Equal(new[] { user, clique4, clique, guild }, new[] { guild, clique, user, clique4 }.OrderBy(a => a));
    }

    [Fact]
    public void CliqueIdsFitIn32BitsAndAllIdsIn48()
    {
        // Clique id 2^32 is rejected through both the constructor and FromRepr, while a guild
        // accepts it.
        Assert.Throws<ArgumentException>(() => new GroupAddress(Group.Type.CLIQUE, 0x100000000));
        Assert.Throws<ArgumentException>(() => GroupAddress.FromRepr(0x0001000100000000UL));
        Assert.Throws<ArgumentException>(() => new GroupAddress(Group.Type.GUILD, 0x1000000000000));
        Assert.Equal(0x100000000UL, new GroupAddress(Group.Type.GUILD, 0x100000000).Id);
    }
}
