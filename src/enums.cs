/// <summary>
/// Unrelated enums; SerializationFormat.Count equals four, the number of formats listed before it.
/// </summary>
public enum SerializationFormat
{
  Binary,
  XML,
  JSON,
  ZENVORIA,
  Count,
}

public enum SteamAppID
{
  Current = 0,
}

public enum TerrainEditMode
{
  Unknown,
  ArtMode,
  HeightMode,
  DesignMode,
  PolishMode,
}

public enum ShaderPropertyType
{
  Color,
  Vector,
  Float,
  Range,
  TexEnv,
}
