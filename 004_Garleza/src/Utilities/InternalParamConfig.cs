using System.Runtime.InteropServices;

namespace Garleza.Utilities
{
	/// <summary>
	/// Summary description for InternalParamConfig.
	/// </summary>
	internal class InternalParamConfig : ParamConfig
	{
		/// <summary>
		/// Native interface wrapped by this object; the constructor stores the pointer as given.
		/// </summary>
		unsafe private IParamConfig*	m_pParamConfig = null;

		unsafe public InternalParamConfig ( IParamConfig*	pParamConfig)
		{
			m_pParamConfig =  pParamConfig;
		}



		// ParamConfig overrides
		/// <summary>
		/// Gets valid parameters range.
		/// </summary>
		/// <param name="minValue">Minimum value contained in range.</param>
		/// <param name="maxValue">Maximum value contained in range.</param>
		/// <param name="delta">Delta between two valid values.</param>
		/// <returns>Successfull execution status.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool GetValidRange ( object minValue, object maxValue, object delta)
		{
			// Always returns false and leaves the three passed objects unchanged.
			bool		nRetCode = false;

			return nRetCode;
		}
	}
}
