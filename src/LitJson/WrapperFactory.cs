/*
 * Parameterless factory signature that returns an IJsonWrapper.
 */
namespace LitJson {
	public delegate IJsonWrapper WrapperFactory();
}
