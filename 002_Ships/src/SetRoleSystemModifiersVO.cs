/*
 * Bundles an array of reflected fields, an untyped additional-points object and the role system
 * instance, all set together by the constructor.
 */
using System.Reflection;
using RoleSystem;

public class SetRoleSystemModifiersVO
{
    public FieldInfo[] fields;
    public object additionalPointsInfo;
    public RoleSystemInstance roleSystem;

    public SetRoleSystemModifiersVO(FieldInfo[] _fields, object _additionalPointsTo, RoleSystemInstance _roleSystemInstance)
    {
        fields = _fields;
        additionalPointsInfo = _additionalPointsTo;
        roleSystem = _roleSystemInstance;
    }
}
