using System;

namespace Elledor.Smartcard
{
    //See SmartcardFactory.docx: Error Code
	public enum SmartcardResult {
		/// <summary>
		/// Values are explicit, and only Success is zero; any other result is a failure.
		/// </summary>
		Success = 0,                                                    // Complete success sentinel; see all other values for failure

		Error_SelectingPage = 1,                                        // Could not select the specific page                                                   MIFARE_ULTRALIGHT
        Error_AuthenticatePage = 2,                                     // Could not authenticate a specific ULTRALIGHT page (i.e. page wasn't password-protected)
        Error_ReadingBlock = 3,                                         // Could not read a specific block/page
        Error_WritingBlock = 4,                                         // Could not write a specific block/page
		Error_MemoryTooSmall = 5,                                       // data volume is larger than the specified rule ISO IEC 15961
		
        Error_EstablishingContext = 6,                                  // Could not establish the context to the SAM reader                                    MIFARE_DESFire 
		Error_ConnectingCard = 7,                                       // Could not connect to the DESFire card (i.e. not found?)
		Error_LoadingKey = 8,                                           // Could not load the access key (KeyNumber and Version) onto the SAM
        Error_EstablishSecureSession = 9,                               // Could not authenticate/establish a secure session to the DESFire card

        Error_DisconnectingCard = 10,                                   // Problem occured on EV1 card termination (i.e. RouterCardApplication.close())
        Error_UpdatingKey = 11,                                         // Could not load the new access key's (KeyNumber and Version) onto the SAM
		Error_NotAllowed = 12,                                          // Could not gain access to the card

		Error_Default = 13,                                             // Any numerous problems that may occur along the way                                   Standard (!Card.isPresent())

		Error_ApplicationNotFound = 14,                                 // Target application not selected, acquired, or loaded
		Error_ApplicationIdentityChange = 15,                           // where identity (via AID) seems to differ from previous; i.e. different CC
		
		/// <summary>
		/// Capacity errors exist per application: 16 for Personnel and 17 for Medical. The General
		/// and Company containers have no code of their own.
		/// </summary>
		Error_PersonnelExceedsCapacity = 16,                            // data volume is larger than the maximum allowed space for Personnel App           Common
		Error_MedicalExceedsCapacity = 17,                              // data volume is larger than the maximum allowed space for Medical App

		Error_FileNotFound = 18,                                        // specific file not found within current application/environment                      Undefined

		Error_ContainerNotFound = 19,                                   // specific container not found within current application/environment                See SmartcardFactory.docx
		/// <summary>
		/// 19 is the generic case; 20 and 21 name the container that was missing.
		/// </summary>
		Error_MedicalContainerNotFound = 20,                            // specific medical container is not found
		Error_CompanyContainerNotFound = 21,                            // specific company container is not found

		Error_CannotEncodeCompanyContainerExists = 22,                  // could not encode to medical or general cointainer since company container exists
		Error_CannotEncodeAnotherContainerTypeExists = 23,              // cannot encode when ..... exists

		Error_WriteProtectNotSupported = 24,                            // Card type is not supported for write protection (like mifare ultra light)

		Error_ParseNdefMessage = 25,                                    // Encountered NDEF message could not be read
		Error_FormattingTag = 26,                                       // Failure to format a Mifare Ultralight tag as an NDEF tag

		// Results that 021's encode code (badge printing) names.
		Error_EmptyPayload = 27,                                        // nothing to write: the barcode for the container is missing or empty
		Warning_NothingToDo = 28,                                       // the card already holds what would be written
		PersonnelAndMedical = 29,                                       // the card holds both a personnel and a medical container
	}

}
