/*
 * Types that turn themselves into JSON, load from JSON text, and produce a template.
 */
using LitJson;

namespace ZENVORIA.Util
{
    public interface IJsonTemplated
    {
        string ToJSON();
        void FromJSON(string json);
        string GenerateJSONTemplate();
    }
}
