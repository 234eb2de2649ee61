/*
 * Static lookups that map an equipment enum value to its settings object inside a
 * Settings.ConstantSetup. Spells map into soulSettings, guns into weaponSettings.damageSetup,
 * fighters into throneSettings and shields into dominionSettings. Each method is a plain switch
 * that returns the matching field, and a value without a case falls through to null, so callers
 * must handle a null result. The ConstantSetup is passed in rather than stored, so each call reads
 * whichever instance the caller supplies. Adding an enum value therefore needs both a field in the
 * settings class and a case here; otherwise lookups for it quietly return null.
 */
using Souls;

public class ShipEquipmentsSettings
{
    // souls
    public static SoulsSettings.SpellSettings GetSpell(SpellNames name, Settings.ConstantSetup constantSetup)
    {
        // Twelve spell names are handled. For example, GetSpell(SpellNames.Dogma, setup) returns
        // setup.soulSettings.dogma. A null setup throws only when a case matches, because that is
        // when the member is read.
        switch (name)
        {
            case SpellNames.Absolution:
                return constantSetup.soulSettings.absolution;
            case SpellNames.Alms:
                return constantSetup.soulSettings.alms;
            case SpellNames.Disciple:
                return constantSetup.soulSettings.disciple;
            case SpellNames.Fall:
                return constantSetup.soulSettings.fall;
            case SpellNames.Humility:
                return constantSetup.soulSettings.humility;
            case SpellNames.Iconoclast:
                return constantSetup.soulSettings.iconoclast;
            case SpellNames.Maranatha:
                return constantSetup.soulSettings.maranatha;
            case SpellNames.Martyr:
                return constantSetup.soulSettings.martyr;
            case SpellNames.Penance:
                return constantSetup.soulSettings.penance;
            case SpellNames.Dogma:
                return constantSetup.soulSettings.dogma;
            case SpellNames.Epistle:
                return constantSetup.soulSettings.epistle;
            case SpellNames.Damnation:
                return constantSetup.soulSettings.damnation;
        }

        // This is reached for any SpellNames value not listed above. Because constantSetup is not
        // touched on this path, the result is null even when the setup is null.
        return null;
    }

    // weapons
    public static Weapons.PowersCosts.WeaponSetup GetGun(GunNames name, Settings.ConstantSetup constantSetup)
    {
        // Twelve gun names are handled, and each reads one level deeper than the other lookups,
        // through weaponSettings.damageSetup. For example, GunNames.Tithe returns
        // setup.weaponSettings.damageSetup.Tithe. The property names on damageSetup are
        // capitalized, unlike the lowercase fields used by the other three lookups.
        switch (name)
        {
            case GunNames.Apparition:
                return constantSetup.weaponSettings.damageSetup.Apparition;
            case GunNames.Communion:
                return constantSetup.weaponSettings.damageSetup.Communion;
            case GunNames.Condemnation:
                return constantSetup.weaponSettings.damageSetup.Condemnation;
            case GunNames.Exodus:
                return constantSetup.weaponSettings.damageSetup.Exodus;
            case GunNames.Gehenna:
                return constantSetup.weaponSettings.damageSetup.Gehenna;
            case GunNames.Longinus:
                return constantSetup.weaponSettings.damageSetup.Longinus;
            case GunNames.Parable:
                return constantSetup.weaponSettings.damageSetup.Parable;
            case GunNames.Piligrim:
                return constantSetup.weaponSettings.damageSetup.Piligrim;
            case GunNames.Purgatory:
                return constantSetup.weaponSettings.damageSetup.Purgatory;
            case GunNames.Schism:
                return constantSetup.weaponSettings.damageSetup.Schism;
            case GunNames.Thorns:
                return constantSetup.weaponSettings.damageSetup.Thorns;
            case GunNames.Tithe:
                return constantSetup.weaponSettings.damageSetup.Tithe;
        }

        // A gun name without a case gets null here rather than a default weapon setup.
        return null;
    }

    // throne
    public static Settings.ThronesSettings GetFighter(FighterNames name, Settings.ConstantSetup constantSetup)
    {
        // Only five fighter names are handled. For example, FighterNames.Logos returns
        // setup.throneSettings.logos.
        switch (name)
        {
            case FighterNames.Messiah:
                return constantSetup.throneSettings.messiah;
            case FighterNames.Crusader:
                return constantSetup.throneSettings.crusader;
            case FighterNames.Inquisitor:
                return constantSetup.throneSettings.inquisitor;
            case FighterNames.Pontiff:
                return constantSetup.throneSettings.pontiff;
            case FighterNames.Logos:
                return constantSetup.throneSettings.logos;
        }

        // Any other FighterNames value returns null.
        return null;
    }

    //dominions
    public static Dominions.DominionSettings GetShield(ShieldNames name, Settings.ConstantSetup constantSetup)
    {
        // Ten shield names are handled, each mapped to the lowercase field of the same name on
        // dominionSettings. For example, ShieldNames.Lent returns setup.dominionSettings.lent.
        switch (name)
        {
            case ShieldNames.Liturgy:
                return constantSetup.dominionSettings.liturgy;
            case ShieldNames.Anathema:
                return constantSetup.dominionSettings.anathema;
            case ShieldNames.Sacrament:
                return constantSetup.dominionSettings.sacrament;
            case ShieldNames.Conversion:
                return constantSetup.dominionSettings.conversion;
            case ShieldNames.Grace:
                return constantSetup.dominionSettings.grace;
            case ShieldNames.Indulgence:
                return constantSetup.dominionSettings.indulgence;
            case ShieldNames.Rosary:
                return constantSetup.dominionSettings.rosary;
            case ShieldNames.Remorse:
                return constantSetup.dominionSettings.remorse;
            case ShieldNames.Lent:
                return constantSetup.dominionSettings.lent;
            case ShieldNames.Sermon:
                return constantSetup.dominionSettings.sermon;
        }

        // An unlisted shield name yields null, the same as in the other lookups.
        return null;
    }
}
