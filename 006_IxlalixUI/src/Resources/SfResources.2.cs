/*
 * Serves display texts as static read-only string properties of the partial class SfResources, in
 * name groups such as ImageEditor_, InPlaceEditor_, Kanban_, ListBox_, Maps_, MultiSelect_, Pager_
 * and PdfViewer_. Every getter has the same two-step path: it passes an int literal to
 * StringTable.Get, uses the value returned as the resource name, and asks
 * ResourceManager.GetString for that name in resourceCulture. The getter returns GetString's
 * result unchanged. ResourceManager, resourceCulture and StringTable are shared by every property,
 * so a change to resourceCulture affects what each later read returns. Nothing is cached, checked
 * or caught, and no property depends on another or on any call order.
 */
namespace Ixlalix.UI.Resources {
    public partial class SfResources {

        /// <summary>
        /// The lookup takes two steps on every read: StringTable.Get(-874597657) yields the
        /// resource name, then ResourceManager.GetString returns that name's entry for
        /// resourceCulture. No value is kept between reads.
        /// </summary>
        public static string ImageEditor_FrameAmountTooltip {
            get {
                // C# evaluates the receiver ResourceManager first, then StringTable.Get, then
                // resourceCulture, left to right. An exception from StringTable.Get therefore
                // stops the read before resourceCulture is read and before any lookup runs.
                return ResourceManager.GetString(StringTable.Get(-874597657), resourceCulture);
            }
        }

        /// <summary>
        /// The int literal is the only link between this property and its text, because the
        /// property name is never passed anywhere. Renaming ImageEditor_FrameBevel leaves the
        /// lookup as it is, while editing -874597700 makes it read a different entry.
        /// </summary>
        public static string ImageEditor_FrameBevel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874597700), resourceCulture);
            }
        }

        /// <summary>
        /// Like every getter here it has no setter, so callers cannot replace the text through this
        /// property. Different text has to come from the resources that ResourceManager reads for
        /// the resolved name.
        /// </summary>
        public static string ImageEditor_FrameBorderDashed {
            get {
                return ResourceManager.GetString(StringTable.Get(-874597727), resourceCulture);
            }
        }

        public static string ImageEditor_FrameBorderDotted {
            get {
                return ResourceManager.GetString(StringTable.Get(-874597763), resourceCulture);
            }
        }

        /// <summary>
        /// Two reads can return two different strings if resourceCulture changes between them,
        /// because the culture is read fresh on each call rather than captured once.
        /// </summary>
        public static string ImageEditor_FrameBorderSolid {
            get {
                return ResourceManager.GetString(StringTable.Get(-874597799), resourceCulture);
            }
        }

        public static string ImageEditor_FrameBorderTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874597836), resourceCulture);
            }
        }

        /// <summary>
        /// The getter passes on whatever GetString returns, including null if that is what it
        /// yields. It adds no fallback text and no check, so code that formats or displays the
        /// value must handle such a result itself.
        /// </summary>
        public static string ImageEditor_FrameColorTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874597871), resourceCulture);
            }
        }

        /// <summary>
        /// For example, reading ImageEditor_FrameGradientTooltip calls StringTable.Get(-874598931)
        /// and hands that result and resourceCulture to GetString. It then returns GetString's
        /// answer directly, with no trimming or formatting.
        /// </summary>
        public static string ImageEditor_FrameGradientTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598931), resourceCulture);
            }
        }

        /// <summary>
        /// If two properties passed the same integer they would resolve the same name and so return
        /// the same text. Keep the literal paired with this property when moving or copying it.
        /// </summary>
        public static string ImageEditor_FrameHook {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598972), resourceCulture);
            }
        }

        public static string ImageEditor_FrameInset {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599000), resourceCulture);
            }
        }

        public static string ImageEditor_FrameLine {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599027), resourceCulture);
            }
        }

        public static string ImageEditor_FrameMat {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599055), resourceCulture);
            }
        }

        /// <summary>
        /// The getter is static, so every caller shares one lookup path and there is no instance to
        /// create or initialize before reading ImageEditor_FrameNone.
        /// </summary>
        public static string ImageEditor_FrameNone {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599084), resourceCulture);
            }
        }

        public static string ImageEditor_FrameOffsetTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599112), resourceCulture);
            }
        }

        public static string ImageEditor_FrameRadiusTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599147), resourceCulture);
            }
        }

        /// <summary>
        /// The negative literal reaches StringTable.Get exactly as written, and the getter does no
        /// arithmetic on it. A change to even one digit points the property at another name.
        /// </summary>
        public static string ImageEditor_FrameSizeTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599182), resourceCulture);
            }
        }

        public static string ImageEditor_FrameText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599219), resourceCulture);
            }
        }

        /// <summary>
        /// The getter takes no lock and writes no field. Concurrent reads of
        /// ImageEditor_HorizontalFlipBtnTooltip therefore depend only on how ResourceManager,
        /// resourceCulture and StringTable behave when used from several threads.
        /// </summary>
        public static string ImageEditor_HorizontalFlipBtnTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599247), resourceCulture);
            }
        }

        public static string ImageEditor_HueTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599292), resourceCulture);
            }
        }

        public static string ImageEditor_NonAspect_Tooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599319), resourceCulture);
            }
        }

        public static string ImageEditor_OkBtnTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599355), resourceCulture);
            }
        }

        /// <summary>
        /// Each read costs two calls, one to StringTable.Get and one to GetString. A caller that
        /// needs this text many times in a loop can read it once into a local, but the local will
        /// not follow later culture changes.
        /// </summary>
        public static string ImageEditor_OpacityTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599388), resourceCulture);
            }
        }

        public static string ImageEditor_OutlineColor {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599419), resourceCulture);
            }
        }

        public static string ImageEditor_PenStrokeContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598428), resourceCulture);
            }
        }

        /// <summary>
        /// The result of StringTable.Get is used only as GetString's first argument and is not
        /// stored. It is computed again on every read of ImageEditor_Pixel_Size.
        /// </summary>
        public static string ImageEditor_Pixel_Size {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598457), resourceCulture);
            }
        }

        /// <summary>
        /// Trace for ImageEditor_Pixelate: the literal -874598492 goes to StringTable.Get, its
        /// result names the entry, resourceCulture selects the culture, and the matching string
        /// becomes the property value.
        /// </summary>
        public static string ImageEditor_Pixelate {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598492), resourceCulture);
            }
        }

        public static string ImageEditor_RectRadius {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598513), resourceCulture);
            }
        }

        /// <summary>
        /// Any exception thrown inside StringTable.Get or ResourceManager.GetString is not caught
        /// here. It surfaces at the point where ImageEditor_Redact is read, which may be inside UI
        /// code far from this class.
        /// </summary>
        public static string ImageEditor_Redact {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598548), resourceCulture);
            }
        }

        public static string ImageEditor_RedoTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598571), resourceCulture);
            }
        }

        public static string ImageEditor_ResetBtnTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598597), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_ResizeHeight and ImageEditor_ResizeHeightText pass different literals
        /// (-874598635 and -874598668). They resolve separate names and can return different texts
        /// even though their property names share a stem.
        /// </summary>
        public static string ImageEditor_ResizeHeight {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598635), resourceCulture);
            }
        }

        public static string ImageEditor_ResizeHeightText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598668), resourceCulture);
            }
        }

        public static string ImageEditor_ResizeText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598697), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_ResizeWidth and ImageEditor_ResizeWidthText are independent in the same way.
        /// Reading one never triggers or affects a lookup for the other.
        /// </summary>
        public static string ImageEditor_ResizeWidth {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598732), resourceCulture);
            }
        }

        public static string ImageEditor_ResizeWidthText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598758), resourceCulture);
            }
        }

        public static string ImageEditor_SaturationTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598796), resourceCulture);
            }
        }

        /// <summary>
        /// The text is resolved at read time and not at startup. A caller that binds to
        /// ImageEditor_SaveBtnTooltip once holds the string from that moment, not a live link to
        /// the resource.
        /// </summary>
        public static string ImageEditor_SaveBtnTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598832), resourceCulture);
            }
        }

        public static string ImageEditor_SaveCustomBtnTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598863), resourceCulture);
            }
        }

        public static string ImageEditor_SaveDialogClose {
            get {
                return ResourceManager.GetString(StringTable.Get(-874598904), resourceCulture);
            }
        }

        public static string ImageEditor_SaveDialogDownload {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599958), resourceCulture);
            }
        }

        public static string ImageEditor_SaveDialogHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599993), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_SaveDialogImageFormat reads the same shared resourceCulture as every other
        /// property here, so a culture switch changes it together with all its siblings on their
        /// next reads.
        /// </summary>
        public static string ImageEditor_SaveDialogImageFormat {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600030), resourceCulture);
            }
        }

        public static string ImageEditor_SaveDialogImageName {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600070), resourceCulture);
            }
        }

        public static string ImageEditor_SaveDialogImageQuality {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600112), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_SaveImageQualityGood, ImageEditor_SaveImageQualityGreat and
        /// ImageEditor_SaveImageQualityHighest each pass their own literal. Their order in the file
        /// has no effect on lookup, because each getter stands alone.
        /// </summary>
        public static string ImageEditor_SaveImageQualityGood {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600151), resourceCulture);
            }
        }

        public static string ImageEditor_SaveImageQualityGreat {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600192), resourceCulture);
            }
        }

        public static string ImageEditor_SaveImageQualityHighest {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600232), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_SaveImageSize returns a plain string. Any number or unit shown with it has
        /// to be joined in by the caller, since the getter does no formatting.
        /// </summary>
        public static string ImageEditor_SaveImageSize {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600270), resourceCulture);
            }
        }

        public static string ImageEditor_SaveInfoTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600302), resourceCulture);
            }
        }

        public static string ImageEditor_SendBackward {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600340), resourceCulture);
            }
        }

        public static string ImageEditor_SendToBack {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600365), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_ShapeStrokeContent and the ImageEditor_ShapeStroke*Text properties below it
        /// are unrelated at run time. They share nothing except ResourceManager, resourceCulture
        /// and StringTable.
        /// </summary>
        public static string ImageEditor_ShapeStrokeContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600400), resourceCulture);
            }
        }

        /// <summary>
        /// The five ImageEditor_ShapeStroke*Text properties, from XSmall to XLarge, each resolve
        /// their own name. Adding another size means a new property with its own literal and a
        /// resource entry under the name StringTable.Get gives for it.
        /// </summary>
        public static string ImageEditor_ShapeStrokeLargeText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600435), resourceCulture);
            }
        }

        public static string ImageEditor_ShapeStrokeMediumText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599452), resourceCulture);
            }
        }

        public static string ImageEditor_ShapeStrokeSmallText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599492), resourceCulture);
            }
        }

        public static string ImageEditor_ShapeStrokeXLargeText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599525), resourceCulture);
            }
        }

        public static string ImageEditor_ShapeStrokeXSmallText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599565), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_SliderLabel is evaluated each time it is read. If it sits in a getter that
        /// runs on every render, the two lookups run on every render too.
        /// </summary>
        public static string ImageEditor_SliderLabel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599605), resourceCulture);
            }
        }

        public static string ImageEditor_StraightenTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599639), resourceCulture);
            }
        }

        public static string ImageEditor_StrokeColorTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599675), resourceCulture);
            }
        }

        public static string ImageEditor_StrokeWidthTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599710), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_Support_AND is used as it stands. Its form has no effect on lookup, because
        /// only the literal -874599745 reaches StringTable.Get.
        /// </summary>
        public static string ImageEditor_Support_AND {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599745), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_SupportText and ImageEditor_Support_AND pass different literals. Neither is
        /// built from the other, and the getters never join strings.
        /// </summary>
        public static string ImageEditor_SupportText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599779), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_TransformFlipHorizontalText and ImageEditor_HorizontalFlipBtnTooltip resolve
        /// different names (-874599805 versus -874599247), so they can hold different texts for the
        /// same action.
        /// </summary>
        public static string ImageEditor_TransformFlipHorizontalText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599805), resourceCulture);
            }
        }

        public static string ImageEditor_TransformFlipVerticalText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599855), resourceCulture);
            }
        }

        public static string ImageEditor_TransformRotateLeftText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874599899), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_TransformRotateRightText follows the same fixed path. Its literal -874600961
        /// is resolved freshly through StringTable.Get on every read.
        /// </summary>
        public static string ImageEditor_TransformRotateRightText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600961), resourceCulture);
            }
        }

        public static string ImageEditor_TransformTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601006), resourceCulture);
            }
        }

        public static string ImageEditor_TransparencyBtnTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601043), resourceCulture);
            }
        }

        public static string ImageEditor_UndoTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601082), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_UnSupportedDialogContent, ImageEditor_UnSupportedDialogHeaderContent and
        /// ImageEditor_UnSupportedDialogOkContent are three separate lookups. Code that builds one
        /// dialog from them makes three reads, each with two calls.
        /// </summary>
        public static string ImageEditor_UnSupportedDialogContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601116), resourceCulture);
            }
        }

        public static string ImageEditor_UnSupportedDialogHeaderContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601153), resourceCulture);
            }
        }

        public static string ImageEditor_UnSupportedDialogOkContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601208), resourceCulture);
            }
        }

        public static string ImageEditor_UploaderTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601251), resourceCulture);
            }
        }

        public static string ImageEditor_VerticalFlipBtnTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601281), resourceCulture);
            }
        }

        /// <summary>
        /// ImageEditor_ZoomInTooltip and Maps_ZoomIn are distinct properties with distinct
        /// literals. Texts in one name group never feed or override texts in another.
        /// </summary>
        public static string ImageEditor_ZoomInTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601328), resourceCulture);
            }
        }

        public static string ImageEditor_ZoomOutTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601360), resourceCulture);
            }
        }

        public static string ImageEditor_ZOrderTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601391), resourceCulture);
            }
        }

        /// <summary>
        /// The InPlaceEditor_ group starts here. The prefix exists only in property names and plays
        /// no part in any lookup.
        /// </summary>
        public static string InPlaceEditor_Cancel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601423), resourceCulture);
            }
        }

        public static string InPlaceEditor_EditAreaClick {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601452), resourceCulture);
            }
        }

        public static string InPlaceEditor_EditAreaDoubleClick {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600458), resourceCulture);
            }
        }

        public static string InPlaceEditor_EditIcon {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600498), resourceCulture);
            }
        }

        /// <summary>
        /// InPlaceEditor_LoadingText returns the stored text as is. Showing or hiding it while
        /// loading is up to the caller, since this getter only supplies the string.
        /// </summary>
        public static string InPlaceEditor_LoadingText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600525), resourceCulture);
            }
        }

        /// <summary>
        /// InPlaceEditor_Save and Kanban_Save, like PdfViewer_Cancel and Kanban_Cancel, pass
        /// different literals. Same-looking names in different groups do not share a resource
        /// entry.
        /// </summary>
        public static string InPlaceEditor_Save {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600557), resourceCulture);
            }
        }

        /// <summary>
        /// The Kanban_ group follows. Each getter resolves its literal through StringTable.Get and
        /// reads the entry for resourceCulture, exactly as the getters above do.
        /// </summary>
        public static string Kanban_AddTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600588), resourceCulture);
            }
        }

        public static string Kanban_Cancel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600606), resourceCulture);
            }
        }

        /// <summary>
        /// Kanban_CardsSelected is returned without formatting. Any count or value combined with it
        /// has to be added by the caller.
        /// </summary>
        public static string Kanban_CardsSelected {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600626), resourceCulture);
            }
        }

        public static string Kanban_Delete {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600655), resourceCulture);
            }
        }

        public static string Kanban_DeleteContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600675), resourceCulture);
            }
        }

        public static string Kanban_DeleteTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600704), resourceCulture);
            }
        }

        public static string Kanban_EditTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600727), resourceCulture);
            }
        }

        public static string Kanban_Item {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600752), resourceCulture);
            }
        }

        /// <summary>
        /// Kanban_Item and Kanban_Items are separate entries (-874600752 and -874600766). The
        /// getter does no pluralizing, so the caller has to choose between them.
        /// </summary>
        public static string Kanban_Items {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600766), resourceCulture);
            }
        }

        public static string Kanban_Max {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600787), resourceCulture);
            }
        }

        public static string Kanban_Min {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600802), resourceCulture);
            }
        }

        /// <summary>
        /// Kanban_No and Kanban_Yes are separate lookups with no link between them. Reading one
        /// never reads the other.
        /// </summary>
        public static string Kanban_No {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600817), resourceCulture);
            }
        }

        public static string Kanban_No_Cards {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600833), resourceCulture);
            }
        }

        public static string Kanban_Save {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600859), resourceCulture);
            }
        }

        public static string Kanban_Yes {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600873), resourceCulture);
            }
        }

        /// <summary>
        /// ListBox_ActionFailureTemplate is returned as stored. Any substitution into the text
        /// happens in the caller, because this getter calls no formatting method.
        /// </summary>
        public static string ListBox_ActionFailureTemplate {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600896), resourceCulture);
            }
        }

        public static string ListBox_FilterLabel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600932), resourceCulture);
            }
        }

        public static string ListBox_MoveAllFrom {
            get {
                return ResourceManager.GetString(StringTable.Get(-874600954), resourceCulture);
            }
        }

        public static string ListBox_MoveAllTo {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602008), resourceCulture);
            }
        }

        public static string ListBox_MoveDown {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602032), resourceCulture);
            }
        }

        public static string ListBox_MoveFrom {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602049), resourceCulture);
            }
        }

        public static string ListBox_MoveTo {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602074), resourceCulture);
            }
        }

        public static string ListBox_MoveUp {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602093), resourceCulture);
            }
        }

        /// <summary>
        /// ListBox_NoRecordsTemplate, Mention_NoRecordsTemplate and MultiSelect_NoRecordsTemplate
        /// pass three different literals. They can differ by culture and by group.
        /// </summary>
        public static string ListBox_NoRecordsTemplate {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602120), resourceCulture);
            }
        }

        public static string ListBox_SelectAllText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602152), resourceCulture);
            }
        }

        public static string ListBox_UnSelectAllText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602180), resourceCulture);
            }
        }

        /// <summary>
        /// Maps_ImageNotFound is resolved at the moment of reading. A caller that reads it only
        /// after an image fails to load makes no lookup until then.
        /// </summary>
        public static string Maps_ImageNotFound {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602206), resourceCulture);
            }
        }

        public static string Maps_Pan {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602229), resourceCulture);
            }
        }

        public static string Maps_Reset {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602246), resourceCulture);
            }
        }

        public static string Maps_Zoom {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602261), resourceCulture);
            }
        }

        public static string Maps_ZoomIn {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602277), resourceCulture);
            }
        }

        public static string Maps_ZoomOut {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602299), resourceCulture);
            }
        }

        /// <summary>
        /// Mention_NoRecordsTemplate is the only Mention_ property in this listing, and it follows
        /// the same two-call path as the rest.
        /// </summary>
        public static string Mention_NoRecordsTemplate {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602320), resourceCulture);
            }
        }

        /// <summary>
        /// Message_Close is the only Message_ property in this listing. Its text is resolved
        /// through StringTable.Get(-874602352) and resourceCulture.
        /// </summary>
        public static string Message_Close {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602352), resourceCulture);
            }
        }

        public static string MultiSelect_ActionFailureTemplate {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602372), resourceCulture);
            }
        }

        public static string MultiSelect_NoRecordsTemplate {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602412), resourceCulture);
            }
        }

        /// <summary>
        /// MultiSelect_OverflowCountTemplate gets no numbers from the getter. Whatever count the
        /// caller has must be merged into the returned text by the caller.
        /// </summary>
        public static string MultiSelect_OverflowCountTemplate {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602448), resourceCulture);
            }
        }

        public static string MultiSelect_SelectAllText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602488), resourceCulture);
            }
        }

        /// <summary>
        /// MultiSelect_TotalCountTemplate also returns raw text. As with the overflow template, a
        /// null result from GetString would reach any formatting code unchanged.
        /// </summary>
        public static string MultiSelect_TotalCountTemplate {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601496), resourceCulture);
            }
        }

        public static string MultiSelect_UnSelectAllText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601531), resourceCulture);
            }
        }

        /// <summary>
        /// NumericTextBox_DecrementTitle and NumericTextBox_IncrementTitle are independent reads.
        /// Both follow resourceCulture at the moment each is read.
        /// </summary>
        public static string NumericTextBox_DecrementTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601561), resourceCulture);
            }
        }

        public static string NumericTextBox_IncrementTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601597), resourceCulture);
            }
        }

        public static string Pager_All {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601633), resourceCulture);
            }
        }

        /// <summary>
        /// Pager_CurrentPageInfo and Pager_TotalItemsInfo are returned without formatting. Page
        /// numbers and counts are added by the caller.
        /// </summary>
        public static string Pager_CurrentPageInfo {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601649), resourceCulture);
            }
        }

        public static string Pager_ExternalMessage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601677), resourceCulture);
            }
        }

        public static string Pager_FirstPageTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601705), resourceCulture);
            }
        }

        public static string Pager_GotoPageARIA {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601740), resourceCulture);
            }
        }

        public static string Pager_Items {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601763), resourceCulture);
            }
        }

        public static string Pager_LastPageTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601777), resourceCulture);
            }
        }

        /// <summary>
        /// Pager_NextPagerTooltip and Pager_NextPageTooltip differ by one letter in name but pass
        /// different literals. Using one in place of the other compiles without error and shows the
        /// other entry's text.
        /// </summary>
        public static string Pager_NextPagerTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601805), resourceCulture);
            }
        }

        public static string Pager_NextPageTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601840), resourceCulture);
            }
        }

        /// <summary>
        /// Pager_Of and Pager_Page are separate short entries. Code that puts them together into a
        /// sentence gets word order from the caller, not from the resources.
        /// </summary>
        public static string Pager_Of {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601868), resourceCulture);
            }
        }

        public static string Pager_Page {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601877), resourceCulture);
            }
        }

        public static string Pager_PagerAllDropDown {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601900), resourceCulture);
            }
        }

        public static string Pager_PagerDropDown {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601927), resourceCulture);
            }
        }

        public static string Pager_PagerDropDownARIA {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601949), resourceCulture);
            }
        }

        public static string Pager_Pages {
            get {
                return ResourceManager.GetString(StringTable.Get(-874601983), resourceCulture);
            }
        }

        /// <summary>
        /// Pager_PreviousPagerTooltip and Pager_PreviousPageTooltip form the same one-letter pair
        /// as the Next properties. Each resolves its own name, so check which one a call site
        /// needs.
        /// </summary>
        public static string Pager_PreviousPagerTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603021), resourceCulture);
            }
        }

        public static string Pager_PreviousPageTooltip {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603060), resourceCulture);
            }
        }

        public static string Pager_ShowPages {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603092), resourceCulture);
            }
        }

        public static string Pager_TotalItemsInfo {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603110), resourceCulture);
            }
        }

        /// <summary>
        /// The property named PdfViewer, with no suffix, is still a single string lookup,
        /// StringTable.Get(-874603139). It does not group or return the PdfViewer_ properties that
        /// follow.
        /// </summary>
        public static string PdfViewer {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603139), resourceCulture);
            }
        }

        public static string PdfViewer_Accepted {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603155), resourceCulture);
            }
        }

        public static string PdfViewer_AcceptedStampMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603178), resourceCulture);
            }
        }

        public static string PdfViewer_Add {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603220), resourceCulture);
            }
        }

        public static string PdfViewer_AddArrow {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603240), resourceCulture);
            }
        }

        public static string PdfViewer_AddCircle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603263), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_AddComment and PdfViewer_AddComments are distinct entries, -874603285 and
        /// -874603314. The getter does no pluralizing, so each name reads only its own text.
        /// </summary>
        public static string PdfViewer_AddComment {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603285), resourceCulture);
            }
        }

        public static string PdfViewer_AddComments {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603314), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_Addline is used with its exact casing. C# identifiers are case-sensitive, so a
        /// call site must match it letter for letter.
        /// </summary>
        public static string PdfViewer_Addline {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603342), resourceCulture);
            }
        }

        public static string PdfViewer_AddPolygon {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603366), resourceCulture);
            }
        }

        public static string PdfViewer_AddRectangle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603395), resourceCulture);
            }
        }

        public static string PdfViewer_AddReply {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603422), resourceCulture);
            }
        }

        public static string PdfViewer_AddShapes {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603445), resourceCulture);
            }
        }

        public static string PdfViewer_AddStamp {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603475), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_AIAssistBannerSubtitle, PdfViewer_AIAssistBannerTitle and
        /// PdfViewer_AIAssistHeader are three unrelated lookups that share only the common members.
        /// </summary>
        public static string PdfViewer_AIAssistBannerSubtitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603498), resourceCulture);
            }
        }

        public static string PdfViewer_AIAssistBannerTitle {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602515), resourceCulture);
            }
        }

        public static string PdfViewer_AIAssistHeader {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602551), resourceCulture);
            }
        }

        public static string PdfViewer_AlignCenterMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602584), resourceCulture);
            }
        }

        public static string PdfViewer_AlignLeft {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602620), resourceCulture);
            }
        }

        public static string PdfViewer_AlignLeftMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602642), resourceCulture);
            }
        }

        public static string PdfViewer_Alignment {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602680), resourceCulture);
            }
        }

        public static string PdfViewer_AlignRight {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602702), resourceCulture);
            }
        }

        public static string PdfViewer_AlignRightMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602731), resourceCulture);
            }
        }

        public static string PdfViewer_Annotation {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602768), resourceCulture);
            }
        }

        public static string PdfViewer_AnnotationEditText {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602789), resourceCulture);
            }
        }

        public static string PdfViewer_Appearance {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602826), resourceCulture);
            }
        }

        public static string PdfViewer_Apply {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602855), resourceCulture);
            }
        }

        public static string PdfViewer_Approved {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602873), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_ApprovedBusinesStampMenuItem is referenced by exactly this name. The lookup
        /// depends only on -874602904, not on the spelling of the property.
        /// </summary>
        public static string PdfViewer_ApprovedBusinesStampMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602904), resourceCulture);
            }
        }

        public static string PdfViewer_ApprovedStampMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602947), resourceCulture);
            }
        }

        public static string PdfViewer_AreaMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874602981), resourceCulture);
            }
        }

        public static string PdfViewer_Automatic {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604040), resourceCulture);
            }
        }

        public static string PdfViewer_Bold {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604062), resourceCulture);
            }
        }

        public static string PdfViewer_BoldIconMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604081), resourceCulture);
            }
        }

        public static string PdfViewer_Bookmarks {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604120), resourceCulture);
            }
        }

        public static string PdfViewer_Border {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604142), resourceCulture);
            }
        }

        public static string PdfViewer_BorderColor {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604167), resourceCulture);
            }
        }

        public static string PdfViewer_BorderThickness {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604195), resourceCulture);
            }
        }

        public static string PdfViewer_Browse_Signature_Image {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604227), resourceCulture);
            }
        }

        public static string PdfViewer_Button {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604268), resourceCulture);
            }
        }

        public static string PdfViewer_Calibrate {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604285), resourceCulture);
            }
        }

        /// <summary>
        /// The PdfViewer_Calibrate* properties each pass their own literal. Building a menu from
        /// all of them makes one StringTable.Get call and one GetString call per item.
        /// </summary>
        public static string PdfViewer_CalibrateArea {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604315), resourceCulture);
            }
        }

        public static string PdfViewer_CalibrateDistance {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604341), resourceCulture);
            }
        }

        public static string PdfViewer_CalibratePerimeter {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604379), resourceCulture);
            }
        }

        public static string PdfViewer_CalibrateRadius {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604416), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_CalibrateShapesDropdownButton and PdfViewer_CalibrateShapesDropDownPopupOpened
        /// must be referenced with their own casing, because C# treats Dropdown and DropDown as
        /// different identifiers.
        /// </summary>
        public static string PdfViewer_CalibrateShapesDropdownButton {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604448), resourceCulture);
            }
        }

        public static string PdfViewer_CalibrateShapesDropDownPopupOpened {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604490), resourceCulture);
            }
        }

        public static string PdfViewer_CalibrateVolume {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604543), resourceCulture);
            }
        }

        public static string PdfViewer_Cancel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603551), resourceCulture);
            }
        }

        public static string PdfViewer_Cancelled {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603576), resourceCulture);
            }
        }

        public static string PdfViewer_Center {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603598), resourceCulture);
            }
        }

        public static string PdfViewer_ChangeThickness {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603623), resourceCulture);
            }
        }

        public static string PdfViewer_Checkbox {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603655), resourceCulture);
            }
        }

        public static string PdfViewer_Checked {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603678), resourceCulture);
            }
        }

        public static string PdfViewer_Clear {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603702), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_Clienterror is used as named. It returns the stored text only; it reports no
        /// error and does not look at any error state.
        /// </summary>
        public static string PdfViewer_Clienterror {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603728), resourceCulture);
            }
        }

        public static string PdfViewer_Close {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603756), resourceCulture);
            }
        }

        public static string PdfViewer_CloseAnnotationToolbarButton {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603774), resourceCulture);
            }
        }

        public static string PdfViewer_Closed {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603817), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_Closed and PdfViewer_ClosedArrow are separate entries. Reading
        /// PdfViewer_ClosedArrow never falls back to PdfViewer_Closed if its own lookup gives no
        /// text.
        /// </summary>
        public static string PdfViewer_ClosedArrow {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603842), resourceCulture);
            }
        }

        public static string PdfViewer_ColorEdit {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603870), resourceCulture);
            }
        }

        public static string PdfViewer_Comment {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603900), resourceCulture);
            }
        }

        public static string PdfViewer_CommentPanel {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603924), resourceCulture);
            }
        }

        public static string PdfViewer_Comments {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603951), resourceCulture);
            }
        }

        public static string PdfViewer_Completed {
            get {
                return ResourceManager.GetString(StringTable.Get(-874603974), resourceCulture);
            }
        }

        /// <summary>
        /// The *BusinessStampMenuItem and *StampMenuItem properties for the same stamp, as with
        /// Confidential, pass different literals. Each menu text is looked up on its own.
        /// </summary>
        public static string PdfViewer_CompletedBusinessStampMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874604004), resourceCulture);
            }
        }

        public static string PdfViewer_Confidential {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605069), resourceCulture);
            }
        }

        public static string PdfViewer_ConfidentialBusinessStampMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605104), resourceCulture);
            }
        }

        public static string PdfViewer_ConfidentialStampMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605150), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_ConnectionLostErrorContent and PdfViewer_CredentialErrorContent only supply
        /// text. The getters do no network or credential work of their own.
        /// </summary>
        public static string PdfViewer_ConnectionLostErrorContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605196), resourceCulture);
            }
        }

        public static string PdfViewer_Copy {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605233), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_Corspolicyerror is referenced exactly as named, and its text comes from
        /// StringTable.Get(-874605260) in resourceCulture.
        /// </summary>
        public static string PdfViewer_Corspolicyerror {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605260), resourceCulture);
            }
        }

        public static string PdfViewer_Courier {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605292), resourceCulture);
            }
        }

        public static string PdfViewer_Create {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605316), resourceCulture);
            }
        }

        public static string PdfViewer_CredentialErrorContent {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605333), resourceCulture);
            }
        }

        public static string PdfViewer_CurrentPage {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605374), resourceCulture);
            }
        }

        public static string PdfViewer_CustomStamp {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605402), resourceCulture);
            }
        }

        public static string PdfViewer_CustomStampMenuItem {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605430), resourceCulture);
            }
        }

        /// <summary>
        /// PdfViewer_Cut is resolved like every getter above it: StringTable.Get(-874605466) names
        /// the entry, and GetString returns its text for resourceCulture at the time of the read.
        /// </summary>
        public static string PdfViewer_Cut {
            get {
                return ResourceManager.GetString(StringTable.Get(-874605466), resourceCulture);
            }
        }
    }
}
