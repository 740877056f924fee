/*
 * Marker attribute that carries a single ExportOnly flag and no logic.
 */
using System;

namespace BattleTech;

public class ContractTemplateExport : Attribute
{
    public bool ExportOnly;
}
