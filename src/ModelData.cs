/*
 * Holds one model row's presentation values: model names, scale, turning, missile settings,
 * offsets and sound names. Every field starts at a default: empty strings, scale and blood strip
 * size 1, MinAttackInterval -1 and other numbers zero. InitByID replaces all of them at once from
 * the model table, but only when the row exists.
 */
using Common.Base;

/// <summary>
/// 模型表（modelid）中的一行：model names, sounds and sizes shared by heroes and soldiers.
/// </summary>
public class ModelData
{
    public string model = string.Empty;
    public string uimodel = string.Empty;
    public float HeroModelScale = 1f;
    public float rotatespeed;
    public float angle;
    public int throwing;
    /// <summary>
    /// Starts at -1 instead of 0, so a model whose row was never loaded can be told apart from one
    /// whose table value is 0.
    /// </summary>
    public int MinAttackInterval = -1;
    public string attacksound = string.Empty;
    public float missilesspeed;
    public string missilesmodel = string.Empty;
    public string hitsound = string.Empty;
    public int heightoffset;
    public float attackablerange;
    public int hitYOffset;
    /// <summary>
    /// Starts at 1 like HeroModelScale, so an unloaded model keeps full-size values instead of
    /// zero.
    /// </summary>
    public float bloodStripSize = 1f;
    public string deathsound = string.Empty;
    public string placesound = string.Empty;
    public string selectsound = string.Empty;
    public string retargetsound = string.Empty;
    public string recruitsound = string.Empty;

    /// <summary>
    /// Leaves the defaults when the table has no such row.
    /// </summary>
    public void InitByID(int id)
    {
        TableInfo table = Singleton<TableDataManager>.GetInstance().modelTable;
        if (table == null || !table.HasId(id))
        {
            return;
        }
        // Once the row exists, every field is overwritten with whatever the table returns for that
        // column, including the 1 and -1 defaults.
        model = table.GetString(id, "model");
        uimodel = table.GetString(id, "uimodel");
        // Reads the "scale" column; the field name differs from the column name.
        HeroModelScale = table.GetFloat(id, "scale");
        rotatespeed = table.GetFloat(id, "rotatespeed");
        angle = table.GetFloat(id, "angle");
        throwing = table.GetInt(id, "throwing");
        MinAttackInterval = table.GetInt(id, "minattackinterval");
        attacksound = table.GetString(id, "attacksound");
        missilesspeed = table.GetFloat(id, "missilesspeed");
        missilesmodel = table.GetString(id, "missilesmodel");
        hitsound = table.GetString(id, "hitsound");
        heightoffset = table.GetInt(id, "heightoffset");
        attackablerange = table.GetFloat(id, "attackablerange");
        hitYOffset = table.GetInt(id, "hityoffset");
        bloodStripSize = table.GetFloat(id, "bloodstripsize");
        deathsound = table.GetString(id, "deathsound");
        placesound = table.GetString(id, "placesound");
        selectsound = table.GetString(id, "selectsound");
        retargetsound = table.GetString(id, "retargetsound");
        recruitsound = table.GetString(id, "recruitsound");
    }
}
