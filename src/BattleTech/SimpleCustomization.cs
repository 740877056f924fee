/*
 * Pushes a heraldry's three paint layers (color, smoothness, metallic) and an optional paint
 * scheme texture into a PropertyBlockManager. Assigning heraldry triggers the update. Each shader
 * property gets one PropertySetting, which is created and registered on first use and changed in
 * place afterwards, and UpdateProperties is called at the end.
 */
namespace BattleTech;

using BattleTech.Rendering;
using UnityEngine;

public class SimpleCustomization : MonoBehaviour
{
    // Base properties
    private HeraldryDef _heraldry;
    /// <summary>
    /// Any assignment, including null, reapplies; with null heraldry only the paint scheme texture
    /// is pushed.
    /// </summary>
    public HeraldryDef heraldry
    {
        get { return _heraldry; }
        set 
        {
            _heraldry = value;
            UpdateHeraldry();
        }
    }

    // Paint scheme fields
    public Texture2D paintSchemeTex;

    
    // Properties for customization
    private PropertyBlockManager _propertyBlock;

    /// <summary>
    /// Handles to settings registered with the property block; null means that property has not
    /// been registered yet.
    /// </summary>
    private PropertyBlockManager.PropertySetting paintSchemeTexProp;
    private PropertyBlockManager.PropertySetting paint0ColorProp;
    private PropertyBlockManager.PropertySetting paint1ColorProp;
    private PropertyBlockManager.PropertySetting paint2ColorProp;

    private PropertyBlockManager.PropertySetting paint0SmoothnessProp;
    private PropertyBlockManager.PropertySetting paint1SmoothnessProp;
    private PropertyBlockManager.PropertySetting paint2SmoothnessProp;

    private PropertyBlockManager.PropertySetting paint0MetallicProp;
    private PropertyBlockManager.PropertySetting paint1MetallicProp;
    private PropertyBlockManager.PropertySetting paint2MetallicProp;

    /// <summary>
    /// Uses a PropertyBlockManager on this object or a child, and adds one to this object if none
    /// is found.
    /// </summary>
    private PropertyBlockManager propertyBlock
    {
        get
        {
            if (_propertyBlock == null)
            {
                _propertyBlock = GetComponentInChildren<PropertyBlockManager>();
                if (_propertyBlock == null)
                {
                    _propertyBlock = gameObject.AddComponent<PropertyBlockManager>();
                }
            }

            return _propertyBlock;
        }
    }

    /// <summary>
    /// The first call creates the setting and registers it through the ref, so the field keeps the
    /// handle; later calls only change the stored value. The texture and float overloads follow the
    /// same pattern.
    /// </summary>
    private void SetParameter(ref PropertyBlockManager.PropertySetting prop, string name, Color value)
    {
        if (prop == null)
        {
            prop = new PropertyBlockManager.PropertySetting(name, value);
            propertyBlock.AddProperty(ref prop);
            return;
        }

        prop.PropertyColor = value;
    }

    private void SetParameter(ref PropertyBlockManager.PropertySetting prop, string name, Texture2D tex)
    {
        if (prop == null)
        {
            prop = new PropertyBlockManager.PropertySetting(name, tex);
            propertyBlock.AddProperty(ref prop);
            return;
        }

        prop.PropertyTexture = tex;
    }

    private void SetParameter(ref PropertyBlockManager.PropertySetting prop, string name, float value)
    {
        if (prop == null)
        {
            prop = new PropertyBlockManager.PropertySetting(name, value);
            propertyBlock.AddProperty(ref prop);
            return;
        }

        prop.PropertyFloat = value;
    }

    /// <summary>
    /// Paint fields 0..2 map to shader suffixes 1..3 from the primary, secondary and tertiary
    /// colors. A null paintSchemeTex leaves any previously set texture in place.
    /// </summary>
    private void UpdateHeraldry()
    {
        if (paintSchemeTex != null)
        {
            SetParameter(ref paintSchemeTexProp, "_PaintScheme", paintSchemeTex);
        }

        if (heraldry != null)
        {
            SetParameter(ref paint0ColorProp, "_PaintColor1", heraldry.PrimaryMechColor.paintLayer.paintColor);
            SetParameter(ref paint0SmoothnessProp, "_PaintSmoothness1",
                heraldry.PrimaryMechColor.paintLayer.paintSmoothness);
            SetParameter(ref paint0MetallicProp, "_PaintMetal1", heraldry.PrimaryMechColor.paintLayer.paintMetallic);

            SetParameter(ref paint1ColorProp, "_PaintColor2", heraldry.SecondaryMechColor.paintLayer.paintColor);
            SetParameter(ref paint1SmoothnessProp, "_PaintSmoothness2",
                heraldry.SecondaryMechColor.paintLayer.paintSmoothness);
            SetParameter(ref paint1MetallicProp, "_PaintMetal2", heraldry.SecondaryMechColor.paintLayer.paintMetallic);

            SetParameter(ref paint2ColorProp, "_PaintColor3", heraldry.TertiaryMechColor.paintLayer.paintColor);
            SetParameter(ref paint2SmoothnessProp, "_PaintSmoothness3",
                heraldry.TertiaryMechColor.paintLayer.paintSmoothness);
            SetParameter(ref paint2MetallicProp, "_PaintMetal3", heraldry.TertiaryMechColor.paintLayer.paintMetallic);
        }

        propertyBlock.UpdateProperties();
    }
}
