namespace ZENVORIA.Pooling {
	/// <summary>
	/// State that determines if Cleanup will destroy a pool.
	/// </summary>
	public enum GameObjectPoolLifetime {
		/// <summary>
		/// Pool will be destroyed when loading a new scene.
		/// </summary>
		Scene,

		/// <summary>
		/// Pool will never be destroyed. Use this with
		/// extreme caution as it will not be destroyed
		/// when scene loads.
		/// </summary>
		Application
	}

}
