namespace JALNOBEX.NVR.Types
{
    public class PTZSpaces
    {
        /// <summary>
        /// Gets or sets a two-dimensional absolute PTZ space description.
        /// </summary>
        /// <value>
        /// A two-dimensional absolute PTZ space description.
        /// </value>
        public Space2DDescription AbsolutePanTiltSpace { get; set; }

        /// <summary>
        /// Gets or sets a one-dimensional absolute Zoom space description.
        /// </summary>
        /// <value>
        /// A one-dimensional absolute Zoom space description.
        /// </value>
        public Space1DDescription AbsoluteZoomSpace { get; set; }

        /// <summary>
        /// Gets or sets a two-dimensional relative PTZ space description.
        /// </summary>
        /// <value>
        /// A two-dimensional relative PTZ space description.
        /// </value>
        public Space2DDescription RelativePanTiltSpace { get; set; }

        /// <summary>
        /// Gets or sets a one-dimensional relative Zoom space description.
        /// </summary>
        /// <value>
        /// A one-dimensional relative Zoom space description.
        /// </value>
        public Space1DDescription RelativeZoomSpace { get; set; }

        /// <summary>
        /// Gets or sets a two-dimensional relative PTZ space description. 
        /// The range of this space is flexible and not limited to a concrete range.
        /// </summary>
        /// <value>
        /// A two-dimensional relative PTZ space description.
        /// </value>
        public Space2DDescription ContinuousPanTiltSpace { get; set; }

        /// <summary>
        /// Gets or sets a one-dimensional relative Zoom space description. 
        /// The range of this space is flexible and not limited to a concrete range.
        /// </summary>
        /// <value>
        /// A one-dimensional relative Zoom space description.
        /// </value>
        public Space1DDescription ContinuousZoomSpace { get; set; }

        /// <summary>
        /// Gets or sets the one-dimensional PanTilt Speed space 
        /// used for absolute, relative and continuous movement.
        /// </summary>
        /// <value>
        /// A one-dimensional PanTilt Speed space.
        /// </value>
        public Space1DDescription PanTiltSpeedSpace { get; set; }

        /// <summary>
        /// Gets or sets the one-dimensional Zoom Speed space 
        /// used for absolute, relative and continuous movement.
        /// </summary>
        /// <value>
        /// A one-dimensional Zoom Speed space.
        /// </value>
        public Space1DDescription ZoomSpeedSpace { get; set; }
    }
}
