/* Stand-in for the native WebKit engine (stubs/webkit), not the engine itself. It registers the
 * GType of every wrapper class, answers every function the wrappers load from each object's own
 * state (values kept by name, children, list items), and exports three host calls through which a
 * test or the example plays the host's part. No page is loaded, laid out or run. */
#include <glib-object.h>
#include <math.h>
#include <string.h>

enum {
	INDEX_SIZE_ERR = 1, HIERARCHY_REQUEST_ERR = 3, WRONG_DOCUMENT_ERR = 4, INVALID_CHARACTER_ERR = 5,
	NOT_FOUND_ERR = 8, NOT_SUPPORTED_ERR = 9, INVALID_STATE_ERR = 11, SYNTAX_ERR = 12,
	NAMESPACE_ERR = 14, SECURITY_ERR = 18, INVALID_EXPRESSION_ERR = 51
};

/* ---- Types: one GType per wrapper class, with the parents of the C# classes ---- */

#define TYPE(fn, name, parent) \
	GType fn##_get_type (void) \
	{ \
		static GType type; \
		if (!type) \
			type = g_type_register_static_simple (parent, name, sizeof (GObjectClass), NULL, sizeof (GObject), NULL, 0); \
		return type; \
	}
#define OBJECT_TYPE(fn, name) TYPE (fn, name, webkit_dom_object_get_type ())
#define NODE_TYPE(fn, name) TYPE (fn, name, webkit_dom_node_get_type ())
#define HTML_TYPE(fn, name) TYPE (fn, name, webkit_dom_html_element_get_type ())
#define IS(object, fn) G_TYPE_CHECK_INSTANCE_TYPE (object, fn##_get_type ())

TYPE (webkit_dom_object, "WebKitDOMObject", G_TYPE_OBJECT)
OBJECT_TYPE (webkit_dom_node, "WebKitDOMNode")
NODE_TYPE (webkit_dom_element, "WebKitDOMElement")
TYPE (webkit_dom_html_element, "WebKitDOMHTMLElement", webkit_dom_element_get_type ())
HTML_TYPE (webkit_dom_html_head_element, "WebKitDOMHTMLHeadElement")
HTML_TYPE (webkit_dom_html_script_element, "WebKitDOMHTMLScriptElement")
HTML_TYPE (webkit_dom_htmlbr_element, "WebKitDOMHTMLBRElement")
HTML_TYPE (webkit_dom_html_base_font_element, "WebKitDOMHTMLBaseFontElement")
HTML_TYPE (webkit_dom_html_body_element, "WebKitDOMHTMLBodyElement")
HTML_TYPE (webkit_dom_html_paragraph_element, "WebKitDOMHTMLParagraphElement")
HTML_TYPE (webkit_dom_html_param_element, "WebKitDOMHTMLParamElement")
HTML_TYPE (webkit_dom_html_pre_element, "WebKitDOMHTMLPreElement")
HTML_TYPE (webkit_dom_html_quote_element, "WebKitDOMHTMLQuoteElement")
HTML_TYPE (webkit_dom_html_table_cell_element, "WebKitDOMHTMLTableCellElement")
NODE_TYPE (webkit_dom_document, "WebKitDOMDocument")
TYPE (webkit_dom_html_document, "WebKitDOMHTMLDocument", webkit_dom_document_get_type ())
NODE_TYPE (webkit_dom_document_fragment, "WebKitDOMDocumentFragment")
NODE_TYPE (webkit_dom_document_type, "WebKitDOMDocumentType")
NODE_TYPE (webkit_dom_attr, "WebKitDOMAttr")
NODE_TYPE (webkit_dom_text, "WebKitDOMText")
NODE_TYPE (webkit_dom_comment, "WebKitDOMComment")
NODE_TYPE (webkit_dom_processing_instruction, "WebKitDOMProcessingInstruction")
NODE_TYPE (webkit_dom_entity_reference, "WebKitDOMEntityReference")
TYPE (webkit_dom_cdata_section, "WebKitDOMCDATASection", webkit_dom_text_get_type ())
OBJECT_TYPE (webkit_dom_dom_window, "WebKitDOMDOMWindow")
OBJECT_TYPE (webkit_dom_node_list, "WebKitDOMNodeList")
OBJECT_TYPE (webkit_dom_html_collection, "WebKitDOMHTMLCollection")
OBJECT_TYPE (webkit_dom_named_node_map, "WebKitDOMNamedNodeMap")
OBJECT_TYPE (webkit_dom_style_sheet_list, "WebKitDOMStyleSheetList")
OBJECT_TYPE (webkit_dom_css_style_declaration, "WebKitDOMCSSStyleDeclaration")
OBJECT_TYPE (webkit_dom_css_style_sheet, "WebKitDOMCSSStyleSheet")
OBJECT_TYPE (webkit_dom_range, "WebKitDOMRange")
OBJECT_TYPE (webkit_dom_event, "WebKitDOMEvent")
OBJECT_TYPE (webkit_dom_touch, "WebKitDOMTouch")
OBJECT_TYPE (webkit_dom_node_iterator, "WebKitDOMNodeIterator")
OBJECT_TYPE (webkit_dom_tree_walker, "WebKitDOMTreeWalker")
OBJECT_TYPE (webkit_dom_node_filter, "WebKitDOMNodeFilter")
OBJECT_TYPE (webkit_dom_xpath_expression, "WebKitDOMXPathExpression")
OBJECT_TYPE (webkit_dom_xpath_ns_resolver, "WebKitDOMXPathNSResolver")
OBJECT_TYPE (webkit_dom_xpath_result, "WebKitDOMXPathResult")
OBJECT_TYPE (webkit_dom_dom_security_policy, "WebKitDOMDOMSecurityPolicy")
OBJECT_TYPE (webkit_dom_dom_named_flow_collection, "WebKitDOMDOMNamedFlowCollection")
OBJECT_TYPE (webkit_dom_dom_plugin, "WebKitDOMDOMPlugin")
OBJECT_TYPE (webkit_dom_dom_plugin_array, "WebKitDOMDOMPluginArray")
OBJECT_TYPE (webkit_dom_dom_mime_type_array, "WebKitDOMDOMMimeTypeArray")
OBJECT_TYPE (webkit_dom_geolocation, "WebKitDOMGeolocation")
OBJECT_TYPE (webkit_dom_battery_manager, "WebKitDOMBatteryManager")
OBJECT_TYPE (webkit_dom_storage_quota, "WebKitDOMStorageQuota")
OBJECT_TYPE (webkit_dom_gamepad_list, "WebKitDOMGamepadList")
OBJECT_TYPE (webkit_dom_time_ranges, "WebKitDOMTimeRanges")
OBJECT_TYPE (webkit_dom_text_track, "WebKitDOMTextTrack")
OBJECT_TYPE (webkit_dom_dom_application_cache, "WebKitDOMDOMApplicationCache")
OBJECT_TYPE (webkit_dom_dom_implementation, "WebKitDOMDOMImplementation")
OBJECT_TYPE (webkit_dom_dom_mime_type, "WebKitDOMDOMMimeType")
OBJECT_TYPE (webkit_dom_media_controller, "WebKitDOMMediaController")
OBJECT_TYPE (webkit_dom_media_error, "WebKitDOMMediaError")
OBJECT_TYPE (webkit_dom_media_list, "WebKitDOMMediaList")
OBJECT_TYPE (webkit_dom_media_query_list, "WebKitDOMMediaQueryList")
OBJECT_TYPE (webkit_dom_message_port, "WebKitDOMMessagePort")
OBJECT_TYPE (webkit_dom_navigator, "WebKitDOMNavigator")
OBJECT_TYPE (webkit_dom_text_track_cue, "WebKitDOMTextTrackCue")
OBJECT_TYPE (webkit_dom_text_track_cue_list, "WebKitDOMTextTrackCueList")
OBJECT_TYPE (webkit_dom_text_track_list, "WebKitDOMTextTrackList")
TYPE (webkit_network_request, "WebKitNetworkRequest", G_TYPE_OBJECT)
TYPE (webkit_web_resource, "WebKitWebResource", G_TYPE_OBJECT)
TYPE (webkit_web_frame, "WebKitWebFrame", G_TYPE_OBJECT)
TYPE (webkit_security_origin, "WebKitSecurityOrigin", G_TYPE_OBJECT)
TYPE (webkit_web_data_source, "WebKitWebDataSource", G_TYPE_OBJECT)
TYPE (webkit_web_database, "WebKitWebDatabase", G_TYPE_OBJECT)

/* ---- State: each object's values by name, its objects, its children or items ---- */

typedef struct {
	GHashTable *values;   /* name -> text */
	GHashTable *objects;  /* name -> object, kept by its owner */
	GPtrArray *items;     /* a node's children in order, or a list's items */
	gpointer parent;
} State;

static GPtrArray *kept;  /* every object the stand-in made and handed out stays owned here */

static void
state_free (gpointer data)
{
	State *s = data;
	g_hash_table_unref (s->values);
	g_hash_table_unref (s->objects);
	g_ptr_array_unref (s->items);
	g_free (s);
}

static State *
st (gpointer o)
{
	static GQuark quark;
	State *s;
	if (!quark)
		quark = g_quark_from_static_string ("webkit-stand-in-state");
	s = g_object_get_qdata (o, quark);
	if (!s) {
		s = g_new0 (State, 1);
		s->values = g_hash_table_new_full (g_str_hash, g_str_equal, g_free, g_free);
		s->objects = g_hash_table_new_full (g_str_hash, g_str_equal, g_free, NULL);
		s->items = g_ptr_array_new ();
		g_object_set_qdata_full (o, quark, s, state_free);
	}
	return s;
}

static gpointer
make (GType type)
{
	gpointer o = g_object_new (type, NULL);
	if (!kept)
		kept = g_ptr_array_new ();
	g_ptr_array_add (kept, o);
	return o;
}

static const char *
val (gpointer o, const char *name)
{
	return g_hash_table_lookup (st (o)->values, name);
}

static void
set (gpointer o, const char *name, const char *value)
{
	if (value)
		g_hash_table_insert (st (o)->values, g_strdup (name), g_strdup (value));
	else
		g_hash_table_remove (st (o)->values, name);
}

static char *
dup (gpointer o, const char *name, const char *fallback)
{
	const char *v = val (o, name);
	return g_strdup (v ? v : fallback);
}

static glong
num (gpointer o, const char *name, glong fallback)
{
	const char *v = val (o, name);
	return v ? g_ascii_strtoll (v, NULL, 10) : fallback;
}

static void
set_num (gpointer o, const char *name, glong n)
{
	char text[32];
	g_snprintf (text, sizeof text, "%ld", n);
	set (o, name, text);
}

static double
dbl (gpointer o, const char *name, double fallback)
{
	const char *v = val (o, name);
	return v ? g_ascii_strtod (v, NULL) : fallback;
}

static void
set_dbl (gpointer o, const char *name, double d)
{
	char text[G_ASCII_DTOSTR_BUF_SIZE];
	set (o, name, g_ascii_dtostr (text, sizeof text, d));
}

/* An object of the given type, made on first use and kept by its owner. */
static gpointer
obj (gpointer o, const char *name, GType type)
{
	gpointer v = g_hash_table_lookup (st (o)->objects, name);
	if (!v) {
		v = make (type);
		g_hash_table_insert (st (o)->objects, g_strdup (name), v);
	}
	return v;
}

static gboolean
fail (GError **error, int code)
{
	const char *name;
	switch (code) {
	case INDEX_SIZE_ERR: name = "INDEX_SIZE_ERR"; break;
	case HIERARCHY_REQUEST_ERR: name = "HIERARCHY_REQUEST_ERR"; break;
	case WRONG_DOCUMENT_ERR: name = "WRONG_DOCUMENT_ERR"; break;
	case INVALID_CHARACTER_ERR: name = "INVALID_CHARACTER_ERR"; break;
	case NOT_FOUND_ERR: name = "NOT_FOUND_ERR"; break;
	case NOT_SUPPORTED_ERR: name = "NOT_SUPPORTED_ERR"; break;
	case INVALID_STATE_ERR: name = "INVALID_STATE_ERR"; break;
	case SYNTAX_ERR: name = "SYNTAX_ERR"; break;
	case NAMESPACE_ERR: name = "NAMESPACE_ERR"; break;
	case SECURITY_ERR: name = "SECURITY_ERR"; break;
	default: name = "INVALID_EXPRESSION_ERR"; break;
	}
	g_set_error_literal (error, g_quark_from_static_string ("WebKitDOM"), code, name);
	return FALSE;
}

static gboolean
one_of (const char *const *list, const char *s)
{
	for (; s && *list; list++)
		if (!g_ascii_strcasecmp (*list, s))
			return TRUE;
	return FALSE;
}

/* Non-empty, a letter, '_' or ':' first, then letters, digits, '.', '-', '_' and ':'. */
static gboolean
valid_name (const char *name, GError **error)
{
	const char *c = name;
	if (!c || !(g_ascii_isalpha (*c) || *c == '_' || *c == ':'))
		return fail (error, INVALID_CHARACTER_ERR);
	for (c++; *c; c++)
		if (!g_ascii_isalnum (*c) && !strchr (".-_:", *c))
			return fail (error, INVALID_CHARACTER_ERR);
	return TRUE;
}

static gboolean
valid_qualified_name (const char *ns, const char *name, GError **error)
{
	if (!valid_name (name, error))
		return FALSE;
	if (strchr (name, ':') && !(ns && *ns))
		return fail (error, NAMESPACE_ERR);
	return TRUE;
}

/* ---- Tree and lists ---- */

static void
append (gpointer parent, gpointer child)
{
	if (IS (parent, webkit_dom_node) && IS (child, webkit_dom_node)) {
		State *c = st (child);
		if (c->parent)
			g_ptr_array_remove (st (c->parent)->items, child);
		c->parent = parent;
	}
	if (IS (parent, webkit_web_frame) && IS (child, webkit_web_data_source))
		st (child)->parent = parent;
	g_ptr_array_add (st (parent)->items, child);
}

static gpointer
child_of_type (gpointer node, GType type)
{
	GPtrArray *items = node ? st (node)->items : NULL;
	for (guint i = 0; items && i < items->len; i++)
		if (G_TYPE_CHECK_INSTANCE_TYPE (items->pdata[i], type))
			return items->pdata[i];
	return NULL;
}

/* The elements under node, in tree order. */
static void
descendants (gpointer node, GPtrArray *out)
{
	GPtrArray *items = st (node)->items;
	for (guint i = 0; i < items->len; i++) {
		if (IS (items->pdata[i], webkit_dom_element))
			g_ptr_array_add (out, items->pdata[i]);
		descendants (items->pdata[i], out);
	}
}

static gpointer
list_of (GType type, GPtrArray *items)
{
	gpointer list = make (type);
	for (guint i = 0; i < items->len; i++)
		g_ptr_array_add (st (list)->items, items->pdata[i]);
	return list;
}

static gulong
length (gpointer list)
{
	return st (list)->items->len;
}

static gpointer
item (gpointer list, gulong index)
{
	return index < length (list) ? st (list)->items->pdata[index] : NULL;
}

static gpointer
by_id (gpointer list, const char *id)
{
	for (gulong i = 0; i < length (list); i++)
		if (!g_strcmp0 (val (item (list, i), "id"), id))
			return item (list, i);
	return NULL;
}

/* An element of the class its tag gives, in the XHTML namespace when html is set. */
static gpointer
element (const char *tag, gboolean html)
{
	static const struct { const char *tag; GType (*type) (void); } classes[] = {
		{ "br", webkit_dom_htmlbr_element_get_type }, { "basefont", webkit_dom_html_base_font_element_get_type },
		{ "body", webkit_dom_html_body_element_get_type }, { "p", webkit_dom_html_paragraph_element_get_type },
		{ "param", webkit_dom_html_param_element_get_type }, { "pre", webkit_dom_html_pre_element_get_type },
		{ "q", webkit_dom_html_quote_element_get_type }, { "blockquote", webkit_dom_html_quote_element_get_type },
		{ "td", webkit_dom_html_table_cell_element_get_type }, { "th", webkit_dom_html_table_cell_element_get_type },
		{ "head", webkit_dom_html_head_element_get_type }, { "script", webkit_dom_html_script_element_get_type },
	};
	const char *local = strrchr (tag, ':') ? strrchr (tag, ':') + 1 : tag;
	GType type = html ? webkit_dom_html_element_get_type () : webkit_dom_element_get_type ();
	gpointer e;
	for (guint i = 0; html && i < G_N_ELEMENTS (classes); i++)
		if (!g_ascii_strcasecmp (local, classes[i].tag))
			type = classes[i].type ();
	e = make (type);
	set (e, "tag_name", tag);
	return e;
}

/* A document's element: html with head and body, made on first use. */
static gpointer
tree (gpointer doc)
{
	if (!val (doc, "tree")) {
		gpointer html = element ("html", TRUE);
		set (doc, "tree", "1");
		append (doc, html);
		append (html, element ("head", TRUE));
		append (html, element ("body", TRUE));
	}
	return child_of_type (doc, webkit_dom_element_get_type ());
}

static gboolean
has_classes (gpointer e, const char *names)
{
	char **wanted = g_strsplit_set (names ? names : "", " \t\n", -1);
	char **have = g_strsplit_set (val (e, "class_name") ? val (e, "class_name") : "", " \t\n", -1);
	gboolean found = FALSE;
	for (char **w = wanted; *w; w++) {
		if (!**w)
			continue;
		found = g_strv_contains ((const char *const *) have, *w);
		if (!found)
			break;
	}
	g_strfreev (wanted);
	g_strfreev (have);
	return found;
}

/* Comma-separated simple selectors, each a tag (or "*") and then "#id" or ".class", one part or
 * both; anything else is SYNTAX_ERR. Each selector is kept as its two parts. */
static GPtrArray *
selectors (const char *text, GError **error)
{
	static GRegex *simple;
	GPtrArray *list = g_ptr_array_new_with_free_func ((GDestroyNotify) g_strfreev);
	char **parts = g_strsplit (text ? text : "", ",", -1);
	if (!simple)
		simple = g_regex_new ("^\\s*(\\*|[A-Za-z][A-Za-z0-9-]*)?([#.][A-Za-z_][A-Za-z0-9_-]*)?\\s*$", 0, 0, NULL);
	for (char **p = parts; *p; p++) {
		GMatchInfo *match;
		gboolean ok = g_regex_match (simple, *p, 0, &match);
		char *tag = ok ? g_match_info_fetch (match, 1) : NULL, *rest = ok ? g_match_info_fetch (match, 2) : NULL;
		char **selector = g_new0 (char *, 3);
		g_match_info_free (match);
		selector[0] = tag ? tag : g_strdup ("");
		selector[1] = rest ? rest : g_strdup ("");
		g_ptr_array_add (list, selector);
		if (!ok || (!*selector[0] && !*selector[1])) {
			g_clear_pointer (&list, g_ptr_array_unref);
			break;
		}
	}
	if (list && !list->len)
		g_clear_pointer (&list, g_ptr_array_unref);
	g_strfreev (parts);
	if (!list)
		fail (error, SYNTAX_ERR);
	return list;
}

static gboolean
matches (gpointer e, char **selector)
{
	const char *tag = selector[0], *rest = selector[1];
	if (*tag && strcmp (tag, "*") && g_ascii_strcasecmp (tag, val (e, "tag_name") ? val (e, "tag_name") : ""))
		return FALSE;
	if (*rest == '#')
		return !g_strcmp0 (val (e, "id"), rest + 1);
	if (*rest == '.')
		return has_classes (e, rest + 1);
	return TRUE;
}

/* The first element under root that a selector matches, or with all a NodeList of them. */
static gpointer
query (gpointer root, const char *text, gboolean all, GError **error)
{
	GPtrArray *list = selectors (text, error), *elements, *found;
	gpointer ret;
	if (!list)
		return NULL;
	elements = g_ptr_array_new ();
	found = g_ptr_array_new ();
	descendants (root, elements);
	for (guint i = 0; i < elements->len; i++)
		for (guint j = 0; j < list->len; j++)
			if (matches (elements->pdata[i], list->pdata[j])) {
				g_ptr_array_add (found, elements->pdata[i]);
				break;
			}
	ret = all ? list_of (webkit_dom_node_list_get_type (), found) : found->len ? found->pdata[0] : NULL;
	g_ptr_array_unref (list);
	g_ptr_array_unref (elements);
	g_ptr_array_unref (found);
	return ret;
}

/* ---- Generated accessors: a getter reads the stored value, a setter stores it ---- */

#define GET_STR(fn, name) gchar *fn (gpointer o) { return dup (o, name, NULL); }
#define STR(prefix, name) \
	GET_STR (prefix##_get_##name, #name) \
	void prefix##_set_##name (gpointer o, const gchar *v) { set (o, #name, v); }
#define LONG(prefix, name, fallback) \
	glong prefix##_get_##name (gpointer o) { return num (o, #name, fallback); } \
	void prefix##_set_##name (gpointer o, glong v) { set_num (o, #name, v); }
#define GET_FLAG(fn, name) gboolean fn (gpointer o) { return num (o, name, 0) != 0; }
#define FLAG(prefix, name) \
	GET_FLAG (prefix##_get_##name, #name) \
	void prefix##_set_##name (gpointer o, gboolean v) { set_num (o, #name, v != 0); }
#define DOUBLE(prefix, name, fallback) \
	double prefix##_get_##name (gpointer o) { return dbl (o, #name, fallback); } \
	void prefix##_set_##name (gpointer o, double v) { set_dbl (o, #name, v); }
#define STORED(fn, name) const gchar *fn (gpointer o) { return val (o, name); }
#define SIZE(fn, name) guint64 fn (gpointer o) { return val (o, name) ? g_ascii_strtoull (val (o, name), NULL, 10) : 0; }
#define OBJ(fn, name, type) gpointer fn (gpointer o) { return obj (o, name, type##_get_type ()); }

/* ---- Host calls: the host's part, for the tests and the example ---- */

gpointer
webkit_stand_in_new (GType type)
{
	return make (type);
}

void
webkit_stand_in_set (gpointer o, const char *name, const char *value)
{
	set (o, name, value);
}

void
webkit_stand_in_append (gpointer parent, gpointer child)
{
	append (parent, child);
}

/* ---- Document ---- */

#define XHTML "http://www.w3.org/1999/xhtml"

gpointer
webkit_dom_document_create_element (gpointer o, const char *tag, GError **error)
{
	return valid_name (tag, error) ? element (tag, TRUE) : NULL;
}

gpointer
webkit_dom_document_create_element_ns (gpointer o, const char *ns, const char *name, GError **error)
{
	return valid_qualified_name (ns, name, error) ? element (name, !g_strcmp0 (ns, XHTML)) : NULL;
}

static gpointer
node (GType type, const char *name, const char *value)
{
	gpointer n = make (type);
	set (n, name, value);
	return n;
}

gpointer
webkit_dom_document_create_text_node (gpointer o, const char *data)
{
	return node (webkit_dom_text_get_type (), "data", data);
}

gpointer
webkit_dom_document_create_comment (gpointer o, const char *data)
{
	return node (webkit_dom_comment_get_type (), "data", data);
}

gpointer
webkit_dom_document_create_cdata_section (gpointer o, const char *data, GError **error)
{
	if (data && strstr (data, "]]>"))
		return fail (error, INVALID_CHARACTER_ERR), NULL;
	return node (webkit_dom_cdata_section_get_type (), "data", data);
}

gpointer
webkit_dom_document_create_attribute (gpointer o, const char *name, GError **error)
{
	return valid_name (name, error) ? node (webkit_dom_attr_get_type (), "name", name) : NULL;
}

gpointer
webkit_dom_document_create_attribute_ns (gpointer o, const char *ns, const char *name, GError **error)
{
	return valid_qualified_name (ns, name, error) ? node (webkit_dom_attr_get_type (), "name", name) : NULL;
}

gpointer
webkit_dom_document_create_entity_reference (gpointer o, const char *name, GError **error)
{
	return valid_name (name, error) ? node (webkit_dom_entity_reference_get_type (), "name", name) : NULL;
}

gpointer
webkit_dom_document_create_processing_instruction (gpointer o, const char *target, const char *data, GError **error)
{
	gpointer pi;
	if (!valid_name (target, error))
		return NULL;
	if (data && strstr (data, "?>"))
		return fail (error, INVALID_CHARACTER_ERR), NULL;
	pi = node (webkit_dom_processing_instruction_get_type (), "target", target);
	set (pi, "data", data);
	return pi;
}

gpointer
webkit_dom_document_create_document_fragment (gpointer o)
{
	return make (webkit_dom_document_fragment_get_type ());
}

gpointer
webkit_dom_document_create_event (gpointer o, const char *type, GError **error)
{
	static const char *const types[] = { "Event", "Events", "HTMLEvents", "UIEvent", "UIEvents", "MouseEvent", "MouseEvents",
		"KeyboardEvent", "KeyboardEvents", "CustomEvent", "TouchEvent", NULL };
	if (!one_of (types, type))
		return fail (error, NOT_SUPPORTED_ERR), NULL;
	return node (webkit_dom_event_get_type (), "type", type);
}

gpointer
webkit_dom_document_create_range (gpointer o)
{
	return make (webkit_dom_range_get_type ());
}

gpointer
webkit_dom_document_create_css_style_declaration (gpointer o)
{
	return make (webkit_dom_css_style_declaration_get_type ());
}

gpointer
webkit_dom_document_create_touch (gpointer o, gpointer window, gpointer target, glong identifier, glong page_x, glong page_y,
	glong screen_x, glong screen_y, glong radius_x, glong radius_y, gfloat rotation_angle, gfloat force, GError **error)
{
	return make (webkit_dom_touch_get_type ());
}

/* A new node of the same type with a copy of its values, and of its children when deep. */
static gpointer
copy (gpointer n, gboolean deep)
{
	gpointer c = make (G_OBJECT_TYPE (n));
	GHashTableIter iter;
	gpointer name, value;
	g_hash_table_iter_init (&iter, st (n)->values);
	while (g_hash_table_iter_next (&iter, &name, &value))
		set (c, name, value);
	for (guint i = 0; deep && i < st (n)->items->len; i++)
		append (c, copy (st (n)->items->pdata[i], TRUE));
	return c;
}

gpointer
webkit_dom_document_import_node (gpointer o, gpointer n, gboolean deep, GError **error)
{
	if (!n || IS (n, webkit_dom_document))
		return fail (error, NOT_SUPPORTED_ERR), NULL;
	return copy (n, deep);
}

gpointer
webkit_dom_document_adopt_node (gpointer o, gpointer n, GError **error)
{
	State *s;
	if (!n || IS (n, webkit_dom_document))
		return fail (error, NOT_SUPPORTED_ERR), NULL;
	s = st (n);
	if (s->parent)
		g_ptr_array_remove (st (s->parent)->items, n);
	s->parent = NULL;
	return n;
}

/* An expression is empty, or has unbalanced brackets or quotes. */
static gboolean
valid_expression (const char *expression, GError **error)
{
	int round = 0, square = 0;
	char quote = 0;
	for (const char *c = expression ? expression : ""; *c; c++) {
		if (quote) {
			quote = *c == quote ? 0 : quote;
			continue;
		}
		if (*c == '"' || *c == '\'')
			quote = *c;
		round += (*c == '(') - (*c == ')');
		square += (*c == '[') - (*c == ']');
		if (round < 0 || square < 0)
			break;
	}
	if (!expression || !*expression || round || square || quote)
		return fail (error, INVALID_EXPRESSION_ERR);
	return TRUE;
}

gpointer
webkit_dom_document_create_expression (gpointer o, const char *expression, gpointer resolver, GError **error)
{
	return valid_expression (expression, error) ? node (webkit_dom_xpath_expression_get_type (), "expression", expression) : NULL;
}

gpointer
webkit_dom_document_create_ns_resolver (gpointer o, gpointer node_resolver)
{
	return make (webkit_dom_xpath_ns_resolver_get_type ());
}

gpointer
webkit_dom_document_evaluate (gpointer o, const char *expression, gpointer context, gpointer resolver, gushort type,
	gpointer in_result, GError **error)
{
	if (!valid_expression (expression, error))
		return NULL;
	return in_result ? in_result : make (webkit_dom_xpath_result_get_type ());
}

/* A traversal object over root; a NULL root is NOT_SUPPORTED_ERR. */
static gpointer
traversal (gpointer root, GType type, GError **error)
{
	return root ? make (type) : (fail (error, NOT_SUPPORTED_ERR), NULL);
}

gpointer
webkit_dom_document_create_node_iterator (gpointer o, gpointer root, gulong what_to_show, gpointer filter, gboolean expand,
	GError **error)
{
	return traversal (root, webkit_dom_node_iterator_get_type (), error);
}

gpointer
webkit_dom_document_create_tree_walker (gpointer o, gpointer root, gulong what_to_show, gpointer filter, gboolean expand,
	GError **error)
{
	return traversal (root, webkit_dom_tree_walker_get_type (), error);
}

gpointer
webkit_dom_document_get_document_element (gpointer o)
{
	return tree (o);
}

gpointer
webkit_dom_document_get_body (gpointer o)
{
	return child_of_type (tree (o), webkit_dom_html_body_element_get_type ());
}

gpointer
webkit_dom_document_get_head (gpointer o)
{
	return child_of_type (tree (o), webkit_dom_html_head_element_get_type ());
}

void
webkit_dom_document_set_body (gpointer o, gpointer body, GError **error)
{
	gpointer html = tree (o), old = webkit_dom_document_get_body (o);
	GPtrArray *items;
	guint index;
	if (!body || !IS (body, webkit_dom_html_body_element) || !html) {
		fail (error, HIERARCHY_REQUEST_ERR);
		return;
	}
	if (body == old)
		return;
	append (html, body);
	items = st (html)->items;
	if (old && g_ptr_array_find (items, old, &index)) {
		items->pdata[index] = g_ptr_array_steal_index (items, items->len - 1);
		st (old)->parent = NULL;
	}
}

gpointer
webkit_dom_document_element_from_point (gpointer o, glong x, glong y)
{
	return x < 0 || y < 0 ? NULL : webkit_dom_document_get_body (o);
}

gpointer
webkit_dom_document_caret_range_from_point (gpointer o, glong x, glong y)
{
	return x < 0 || y < 0 ? NULL : make (webkit_dom_range_get_type ());
}

typedef gboolean (*Test) (gpointer e, const char *arg);

/* A NodeList of the document's elements that pass the test. */
static gpointer
elements (gpointer doc, Test test, const char *arg)
{
	GPtrArray *all = g_ptr_array_new (), *found = g_ptr_array_new ();
	gpointer list;
	tree (doc);
	descendants (doc, all);
	for (guint i = 0; i < all->len; i++)
		if (test (all->pdata[i], arg))
			g_ptr_array_add (found, all->pdata[i]);
	list = list_of (webkit_dom_node_list_get_type (), found);
	g_ptr_array_unref (all);
	g_ptr_array_unref (found);
	return list;
}

static gboolean
has_id (gpointer e, const char *id)
{
	return !g_strcmp0 (val (e, "id"), id);
}

static gboolean
has_tag (gpointer e, const char *tag)
{
	return !g_strcmp0 (tag, "*") || (tag && val (e, "tag_name") && !g_ascii_strcasecmp (tag, val (e, "tag_name")));
}

static gboolean
has_name (gpointer e, const char *name)
{
	return !g_strcmp0 (val (e, "name"), name);
}

gpointer
webkit_dom_document_get_element_by_id (gpointer o, const char *id)
{
	gpointer list = elements (o, has_id, id);
	return item (list, 0);
}

gpointer
webkit_dom_document_get_elements_by_tag_name (gpointer o, const char *tag)
{
	return elements (o, has_tag, tag);
}

gpointer
webkit_dom_document_get_elements_by_tag_name_ns (gpointer o, const char *ns, const char *local_name)
{
	return elements (o, has_tag, local_name);
}

gpointer
webkit_dom_document_get_elements_by_class_name (gpointer o, const char *names)
{
	return elements (o, has_classes, names);
}

gpointer
webkit_dom_document_get_elements_by_name (gpointer o, const char *name)
{
	return elements (o, has_name, name);
}

gpointer
webkit_dom_document_query_selector (gpointer o, const char *selectors, GError **error)
{
	tree (o);
	return query (o, selectors, FALSE, error);
}

gpointer
webkit_dom_document_query_selector_all (gpointer o, const char *selectors, GError **error)
{
	tree (o);
	return query (o, selectors, TRUE, error);
}

OBJ (webkit_dom_document_get_anchors, "anchors", webkit_dom_html_collection)
OBJ (webkit_dom_document_get_applets, "applets", webkit_dom_html_collection)
OBJ (webkit_dom_document_get_forms, "forms", webkit_dom_html_collection)
OBJ (webkit_dom_document_get_images, "images", webkit_dom_html_collection)
OBJ (webkit_dom_document_get_links, "links", webkit_dom_html_collection)
OBJ (webkit_dom_document_get_implementation, "implementation", webkit_dom_dom_implementation)
OBJ (webkit_dom_document_get_default_view, "default_view", webkit_dom_dom_window)
OBJ (webkit_dom_document_get_security_policy, "security_policy", webkit_dom_dom_security_policy)
OBJ (webkit_dom_document_get_style_sheets, "style_sheets", webkit_dom_style_sheet_list)
OBJ (webkit_dom_document_webkit_get_named_flows, "named_flows", webkit_dom_dom_named_flow_collection)

gpointer
webkit_dom_document_get_override_style (gpointer o, gpointer element, const char *pseudo_element)
{
	return obj (o, "override_style", webkit_dom_css_style_declaration_get_type ());
}

gpointer
webkit_dom_document_get_current_script (gpointer o)
{
	return NULL;
}

gpointer
webkit_dom_document_get_doctype (gpointer o)
{
	return g_hash_table_lookup (st (o)->objects, "doctype");
}

STR (webkit_dom_document, title)
STR (webkit_dom_document, charset)
STR (webkit_dom_document, document_uri)
STR (webkit_dom_document, selected_stylesheet_set)
GET_STR (webkit_dom_document_get_character_set, "charset")
GET_STR (webkit_dom_document_get_input_encoding, "charset")
GET_STR (webkit_dom_document_get_url, "document_uri")
GET_STR (webkit_dom_document_get_default_charset, "default_charset")
GET_STR (webkit_dom_document_get_referrer, "referrer")
GET_STR (webkit_dom_document_get_last_modified, "last_modified")
GET_STR (webkit_dom_document_get_ready_state, "ready_state")
GET_STR (webkit_dom_document_get_xml_encoding, "xml_encoding")
GET_STR (webkit_dom_document_get_xml_version, "xml_version")
GET_STR (webkit_dom_document_get_preferred_stylesheet_set, "preferred_stylesheet_set")
GET_FLAG (webkit_dom_document_get_xml_standalone, "xml_standalone")
GET_FLAG (webkit_dom_document_get_webkit_is_full_screen, "webkit_is_full_screen")
GET_FLAG (webkit_dom_document_get_webkit_fullscreen_enabled, "webkit_fullscreen_enabled")
GET_FLAG (webkit_dom_document_get_webkit_full_screen_keyboard_input_allowed, "webkit_full_screen_keyboard_input_allowed")

gchar *
webkit_dom_document_get_domain (gpointer o)
{
	GUri *uri = val (o, "document_uri") ? g_uri_parse (val (o, "document_uri"), G_URI_FLAGS_NONE, NULL) : NULL;
	gchar *host = uri ? g_strdup (g_uri_get_host (uri)) : NULL;
	if (uri)
		g_uri_unref (uri);
	return host;
}

gchar *
webkit_dom_document_get_compat_mode (gpointer o)
{
	return g_strdup (webkit_dom_document_get_doctype (o) ? "CSS1Compat" : "BackCompat");
}

void
webkit_dom_document_set_xml_version (gpointer o, const char *version, GError **error)
{
	static const char *const versions[] = { "1.0", "1.1", NULL };
	if (!version || !g_strv_contains (versions, version))
		fail (error, NOT_SUPPORTED_ERR);
	else
		set (o, "xml_version", version);
}

void
webkit_dom_document_set_xml_standalone (gpointer o, gboolean standalone, GError **error)
{
	set_num (o, "xml_standalone", standalone != 0);
}

gchar *
webkit_dom_document_get_cookie (gpointer o, GError **error)
{
	return dup (o, "cookie", "");
}

gchar *
webkit_dom_document_get_visibility_state (gpointer o)
{
	return dup (o, "visibility_state", "visible");
}

gchar *
webkit_dom_document_get_webkit_visibility_state (gpointer o)
{
	return webkit_dom_document_get_visibility_state (o);
}

gboolean
webkit_dom_document_get_hidden (gpointer o)
{
	return !g_strcmp0 (val (o, "visibility_state"), "hidden");
}

gboolean
webkit_dom_document_get_webkit_hidden (gpointer o)
{
	return webkit_dom_document_get_hidden (o);
}

/* Editing commands: toggles keep an on/off state, the others keep a value. */
static const char *const toggles[] = { "bold", "italic", "underline", "strikeThrough", NULL };
static const char *const valued[] = { "fontName", "fontSize", "foreColor", "backColor", NULL };

static char *
command_key (const char *command)
{
	char *lower = g_ascii_strdown (command, -1), *key = g_strconcat ("command:", lower, NULL);
	g_free (lower);
	return key;
}

gboolean
webkit_dom_document_exec_command (gpointer o, const char *command, gboolean user_interface, const char *value)
{
	char *key;
	if (!one_of (toggles, command) && !one_of (valued, command))
		return FALSE;
	key = command_key (command);
	if (one_of (toggles, command))
		set_num (o, key, !num (o, key, 0));
	else
		set (o, key, value);
	g_free (key);
	return TRUE;
}

gboolean
webkit_dom_document_query_command_supported (gpointer o, const char *command)
{
	return one_of (toggles, command) || one_of (valued, command);
}

gboolean
webkit_dom_document_query_command_enabled (gpointer o, const char *command)
{
	return webkit_dom_document_query_command_supported (o, command);
}

gboolean
webkit_dom_document_query_command_state (gpointer o, const char *command)
{
	char *key;
	gboolean on;
	if (!one_of (toggles, command))
		return FALSE;
	key = command_key (command);
	on = num (o, key, 0) != 0;
	g_free (key);
	return on;
}

gboolean
webkit_dom_document_query_command_indeterm (gpointer o, const char *command)
{
	return FALSE;
}

gchar *
webkit_dom_document_query_command_value (gpointer o, const char *command)
{
	char *key, *value;
	if (one_of (toggles, command))
		return g_strdup (webkit_dom_document_query_command_state (o, command) ? "true" : "false");
	if (!one_of (valued, command))
		return g_strdup ("");
	key = command_key (command);
	value = dup (o, key, "");
	g_free (key);
	return value;
}

/* Full screen and pointer lock: the body is the element while the host's flag is set. */
gpointer
webkit_dom_document_get_webkit_fullscreen_element (gpointer o)
{
	return num (o, "webkit_is_full_screen", 0) ? webkit_dom_document_get_body (o) : NULL;
}

gpointer
webkit_dom_document_get_webkit_current_full_screen_element (gpointer o)
{
	return webkit_dom_document_get_webkit_fullscreen_element (o);
}

void
webkit_dom_document_webkit_cancel_full_screen (gpointer o)
{
	set (o, "webkit_is_full_screen", NULL);
}

void
webkit_dom_document_webkit_exit_fullscreen (gpointer o)
{
	set (o, "webkit_is_full_screen", NULL);
}

gpointer
webkit_dom_document_get_webkit_pointer_lock_element (gpointer o)
{
	return num (o, "pointer_locked", 0) ? webkit_dom_document_get_body (o) : NULL;
}

void
webkit_dom_document_webkit_exit_pointer_lock (gpointer o)
{
	set (o, "pointer_locked", NULL);
}

/* ---- DOM implementation, document type, document fragment ---- */

gpointer
webkit_dom_dom_implementation_create_document_type (gpointer o, const char *name, const char *public_id, const char *system_id,
	GError **error)
{
	gpointer doctype;
	if (!valid_name (name, error))
		return NULL;
	doctype = node (webkit_dom_document_type_get_type (), "name", name);
	set (doctype, "public_id", public_id);
	set (doctype, "system_id", system_id);
	return doctype;
}

gpointer
webkit_dom_dom_implementation_create_document (gpointer o, const char *ns, const char *name, gpointer doctype, GError **error)
{
	gpointer doc;
	if (name && *name && !valid_qualified_name (ns, name, error))
		return NULL;
	if (doctype && st (doctype)->parent)
		return fail (error, WRONG_DOCUMENT_ERR), NULL;
	doc = node (webkit_dom_document_get_type (), "tree", "1");
	if (name && *name)
		append (doc, webkit_dom_document_create_element_ns (doc, ns, name, NULL));
	if (doctype) {
		g_hash_table_insert (st (doc)->objects, g_strdup ("doctype"), doctype);
		st (doctype)->parent = doc;
	}
	return doc;
}

gpointer
webkit_dom_dom_implementation_create_html_document (gpointer o, const char *title)
{
	return node (webkit_dom_html_document_get_type (), "title", title);
}

gpointer
webkit_dom_dom_implementation_create_css_style_sheet (gpointer o, const char *title, const char *media, GError **error)
{
	gpointer sheet = node (webkit_dom_css_style_sheet_get_type (), "title", title);
	set (sheet, "media", media);
	return sheet;
}

gboolean
webkit_dom_dom_implementation_has_feature (gpointer o, const char *feature, const char *version)
{
	static const char *const features[] = { "Core", "XML", "HTML", "Events", "HTMLEvents", "MouseEvents", "UIEvents", "CSS",
		"CSS2", "Range", "Traversal", "XPath", "StyleSheets", "Views", NULL };
	static const char *const versions[] = { "", "1.0", "2.0", "3.0", NULL };
	return one_of (features, feature) && (!version || g_strv_contains (versions, version));
}

GET_STR (webkit_dom_document_type_get_name, "name")
GET_STR (webkit_dom_document_type_get_public_id, "public_id")
GET_STR (webkit_dom_document_type_get_system_id, "system_id")
GET_STR (webkit_dom_document_type_get_internal_subset, "internal_subset")
OBJ (webkit_dom_document_type_get_entities, "entities", webkit_dom_named_node_map)
OBJ (webkit_dom_document_type_get_notations, "notations", webkit_dom_named_node_map)

void
webkit_dom_document_type_remove (gpointer o, GError **error)
{
	State *s = st (o);
	if (s->parent)
		g_hash_table_remove (st (s->parent)->objects, "doctype");
	s->parent = NULL;
}

gpointer
webkit_dom_document_fragment_query_selector (gpointer o, const char *selectors, GError **error)
{
	return query (o, selectors, FALSE, error);
}

gpointer
webkit_dom_document_fragment_query_selector_all (gpointer o, const char *selectors, GError **error)
{
	return query (o, selectors, TRUE, error);
}

/* ---- HTML elements ---- */

STR (webkit_dom_htmlbr_element, clear)
STR (webkit_dom_html_base_font_element, color)
STR (webkit_dom_html_base_font_element, face)
LONG (webkit_dom_html_base_font_element, size, 0)
STR (webkit_dom_html_body_element, a_link)
STR (webkit_dom_html_body_element, background)
STR (webkit_dom_html_body_element, bg_color)
STR (webkit_dom_html_body_element, link)
STR (webkit_dom_html_body_element, text)
STR (webkit_dom_html_body_element, v_link)
STR (webkit_dom_html_paragraph_element, align)
STR (webkit_dom_html_param_element, name)
STR (webkit_dom_html_param_element, value)
STR (webkit_dom_html_param_element, value_type)
LONG (webkit_dom_html_pre_element, width, 0)
FLAG (webkit_dom_html_pre_element, wrap)
STR (webkit_dom_html_quote_element, cite)

STR (webkit_dom_html_table_cell_element, abbr)
STR (webkit_dom_html_table_cell_element, align)
STR (webkit_dom_html_table_cell_element, axis)
STR (webkit_dom_html_table_cell_element, bg_color)
STR (webkit_dom_html_table_cell_element, ch)
STR (webkit_dom_html_table_cell_element, ch_off)
STR (webkit_dom_html_table_cell_element, headers)
STR (webkit_dom_html_table_cell_element, height)
STR (webkit_dom_html_table_cell_element, scope)
STR (webkit_dom_html_table_cell_element, v_align)
STR (webkit_dom_html_table_cell_element, width)
LONG (webkit_dom_html_table_cell_element, col_span, 1)
LONG (webkit_dom_html_table_cell_element, row_span, 1)
FLAG (webkit_dom_html_table_cell_element, no_wrap)

glong
webkit_dom_html_table_cell_element_get_cell_index (gpointer o)
{
	guint index;
	gpointer parent = st (o)->parent;
	return parent && g_ptr_array_find (st (parent)->items, o, &index) ? (glong) index : -1;
}

/* ---- Media controller, error, list, query list ---- */

DOUBLE (webkit_dom_media_controller, current_time, 0)
DOUBLE (webkit_dom_media_controller, default_playback_rate, 1.0)
DOUBLE (webkit_dom_media_controller, playback_rate, 1.0)
FLAG (webkit_dom_media_controller, muted)
OBJ (webkit_dom_media_controller_get_buffered, "buffered", webkit_dom_time_ranges)
OBJ (webkit_dom_media_controller_get_played, "played", webkit_dom_time_ranges)
OBJ (webkit_dom_media_controller_get_seekable, "seekable", webkit_dom_time_ranges)

double
webkit_dom_media_controller_get_duration (gpointer o)
{
	return dbl (o, "duration", 0);
}

double
webkit_dom_media_controller_get_volume (gpointer o)
{
	return dbl (o, "volume", 1.0);
}

void
webkit_dom_media_controller_set_volume (gpointer o, double volume, GError **error)
{
	if (!(volume >= 0 && volume <= 1))
		fail (error, INDEX_SIZE_ERR);
	else
		set_dbl (o, "volume", volume);
}

gboolean
webkit_dom_media_controller_get_paused (gpointer o)
{
	return num (o, "paused", 1) != 0;
}

gchar *
webkit_dom_media_controller_get_playback_state (gpointer o)
{
	return dup (o, "playback_state", "waiting");
}

void
webkit_dom_media_controller_play (gpointer o)
{
	set (o, "paused", "0");
	set (o, "playback_state", "playing");
}

void
webkit_dom_media_controller_unpause (gpointer o)
{
	webkit_dom_media_controller_play (o);
}

void
webkit_dom_media_controller_pause (gpointer o)
{
	set (o, "paused", "1");
}

gushort
webkit_dom_media_error_get_code (gpointer o)
{
	return num (o, "code", 0);
}

/* The list's media, from its media_text split at commas and trimmed. */
static GPtrArray *
media (gpointer o)
{
	GPtrArray *list = g_ptr_array_new_with_free_func (g_free);
	char **parts = g_strsplit (val (o, "media_text") ? val (o, "media_text") : "", ",", -1);
	for (char **p = parts; *p; p++)
		if (*g_strstrip (*p))
			g_ptr_array_add (list, g_strdup (*p));
	g_strfreev (parts);
	return list;
}

/* The media joined with ", "; frees the list. */
static char *
joined (GPtrArray *list)
{
	char *text;
	g_ptr_array_add (list, NULL);
	text = g_strjoinv (", ", (char **) list->pdata);
	g_ptr_array_unref (list);
	return text;
}

/* Stores the media joined with ", " and frees the list. */
static void
set_media (gpointer o, GPtrArray *list)
{
	char *text = joined (list);
	set (o, "media_text", text);
	g_free (text);
}

static gint
find_medium (GPtrArray *list, const char *medium)
{
	for (guint i = 0; i < list->len; i++)
		if (!g_strcmp0 (list->pdata[i], medium))
			return i;
	return -1;
}

gchar *
webkit_dom_media_list_get_media_text (gpointer o)
{
	return joined (media (o));
}

void
webkit_dom_media_list_set_media_text (gpointer o, const char *text, GError **error)
{
	int depth = 0;
	for (const char *c = text ? text : ""; *c && depth >= 0; c++)
		depth += (*c == '(') - (*c == ')');
	if (depth) {
		fail (error, SYNTAX_ERR);
		return;
	}
	set (o, "media_text", text);
	set_media (o, media (o));
}

gulong
webkit_dom_media_list_get_length (gpointer o)
{
	GPtrArray *list = media (o);
	gulong n = list->len;
	g_ptr_array_unref (list);
	return n;
}

gchar *
webkit_dom_media_list_item (gpointer o, gulong index)
{
	GPtrArray *list = media (o);
	gchar *medium = index < list->len ? g_strdup (list->pdata[index]) : NULL;
	g_ptr_array_unref (list);
	return medium;
}

void
webkit_dom_media_list_append_medium (gpointer o, const char *medium, GError **error)
{
	GPtrArray *list;
	gint index;
	if (!medium || !*medium) {
		fail (error, INVALID_CHARACTER_ERR);
		return;
	}
	list = media (o);
	if ((index = find_medium (list, medium)) >= 0)
		g_ptr_array_remove_index (list, index);
	g_ptr_array_add (list, g_strdup (medium));
	set_media (o, list);
}

void
webkit_dom_media_list_delete_medium (gpointer o, const char *medium, GError **error)
{
	GPtrArray *list = media (o);
	gint index = find_medium (list, medium);
	if (index < 0) {
		g_ptr_array_unref (list);
		fail (error, NOT_FOUND_ERR);
		return;
	}
	g_ptr_array_remove_index (list, index);
	set_media (o, list);
}

GET_STR (webkit_dom_media_query_list_get_media, "media")

gboolean
webkit_dom_media_query_list_get_matches (gpointer o)
{
	char *lower = g_ascii_strdown (val (o, "media") ? val (o, "media") : "", -1);
	const char *query = g_strstrip (lower);
	gboolean match;
	if (g_str_has_prefix (query, "only "))
		query += 5;
	match = !*query || !strcmp (query, "all") || !strcmp (query, "screen");
	g_free (lower);
	return match;
}

/* ---- Navigator, MIME type, application cache ---- */

GET_STR (webkit_dom_navigator_get_app_code_name, "app_code_name")
GET_STR (webkit_dom_navigator_get_app_name, "app_name")
GET_STR (webkit_dom_navigator_get_app_version, "app_version")
GET_STR (webkit_dom_navigator_get_language, "language")
GET_STR (webkit_dom_navigator_get_platform, "platform")
GET_STR (webkit_dom_navigator_get_product, "product")
GET_STR (webkit_dom_navigator_get_product_sub, "product_sub")
GET_STR (webkit_dom_navigator_get_user_agent, "user_agent")
GET_STR (webkit_dom_navigator_get_vendor, "vendor")
GET_STR (webkit_dom_navigator_get_vendor_sub, "vendor_sub")
GET_FLAG (webkit_dom_navigator_get_cookie_enabled, "cookie_enabled")
GET_FLAG (webkit_dom_navigator_get_on_line, "on_line")
GET_FLAG (webkit_dom_navigator_java_enabled, "java_enabled")
OBJ (webkit_dom_navigator_get_geolocation, "geolocation", webkit_dom_geolocation)
OBJ (webkit_dom_navigator_get_mime_types, "mime_types", webkit_dom_dom_mime_type_array)
OBJ (webkit_dom_navigator_get_plugins, "plugins", webkit_dom_dom_plugin_array)
OBJ (webkit_dom_navigator_get_webkit_battery, "webkit_battery", webkit_dom_battery_manager)
OBJ (webkit_dom_navigator_get_webkit_persistent_storage, "webkit_persistent_storage", webkit_dom_storage_quota)
OBJ (webkit_dom_navigator_get_webkit_temporary_storage, "webkit_temporary_storage", webkit_dom_storage_quota)
OBJ (webkit_dom_navigator_webkit_get_gamepads, "gamepads", webkit_dom_gamepad_list)

void
webkit_dom_navigator_get_storage_updates (gpointer o)
{
}

/* The key a handler is kept under; NULL with SECURITY_ERR for a scheme other than "web+" and
 * lower-case letters or a safe one, and with SYNTAX_ERR for a url without "%s". */
static char *
handler (const char *scheme, const char *url, GError **error)
{
	static const char *const safe[] = { "mailto", "irc", "sms", "tel", NULL };
	const char *s = scheme ? scheme : "";
	gboolean web = g_str_has_prefix (s, "web+") && s[4];
	for (const char *c = s + 4; web && *c; c++)
		web = *c >= 'a' && *c <= 'z';
	if (!web && !g_strv_contains (safe, s))
		return fail (error, SECURITY_ERR), NULL;
	if (!url || !strstr (url, "%s"))
		return fail (error, SYNTAX_ERR), NULL;
	return g_strconcat ("handler:", s, " ", url, NULL);
}

void
webkit_dom_navigator_register_protocol_handler (gpointer o, const char *scheme, const char *url, const char *title, GError **error)
{
	char *key = handler (scheme, url, error);
	if (key)
		set (o, key, "1");
	g_free (key);
}

void
webkit_dom_navigator_unregister_protocol_handler (gpointer o, const char *scheme, const char *url, GError **error)
{
	char *key = handler (scheme, url, error);
	if (key)
		set (o, key, NULL);
	g_free (key);
}

gchar *
webkit_dom_navigator_is_protocol_handler_registered (gpointer o, const char *scheme, const char *url, GError **error)
{
	char *key = handler (scheme, url, error);
	gchar *state = key ? g_strdup (val (o, key) ? "registered" : "new") : NULL;
	g_free (key);
	return state;
}

GET_STR (webkit_dom_dom_mime_type_get_description, "description")
GET_STR (webkit_dom_dom_mime_type_get_suffixes, "suffixes")
OBJ (webkit_dom_dom_mime_type_get_enabled_plugin, "enabled_plugin", webkit_dom_dom_plugin)

gushort
webkit_dom_dom_application_cache_get_status (gpointer o)
{
	return num (o, "status", 0);
}

void
webkit_dom_dom_application_cache_update (gpointer o, GError **error)
{
	glong status = num (o, "status", 0);
	if (status == 0 || status == 5)
		fail (error, INVALID_STATE_ERR);
	else
		set_num (o, "status", 2);
}

void
webkit_dom_dom_application_cache_abort (gpointer o)
{
	glong status = num (o, "status", 0);
	if (status == 2 || status == 3)
		set_num (o, "status", 1);
}

void
webkit_dom_dom_application_cache_swap_cache (gpointer o, GError **error)
{
	if (num (o, "status", 0) != 4)
		fail (error, INVALID_STATE_ERR);
	else
		set_num (o, "status", 1);
}

/* ---- Text track cues and lists ---- */

STR (webkit_dom_text_track_cue, id)
STR (webkit_dom_text_track_cue, text)
FLAG (webkit_dom_text_track_cue, pause_on_exit)
OBJ (webkit_dom_text_track_cue_get_track, "track", webkit_dom_text_track)

gboolean
webkit_dom_text_track_cue_get_snap_to_lines (gpointer o)
{
	return num (o, "snap_to_lines", 1) != 0;
}

void
webkit_dom_text_track_cue_set_snap_to_lines (gpointer o, gboolean snap)
{
	set_num (o, "snap_to_lines", snap != 0);
}

glong
webkit_dom_text_track_cue_get_line (gpointer o)
{
	return num (o, "line", -1);
}

void
webkit_dom_text_track_cue_set_line (gpointer o, glong line, GError **error)
{
	if (!webkit_dom_text_track_cue_get_snap_to_lines (o) && (line < 0 || line > 100))
		fail (error, INDEX_SIZE_ERR);
	else
		set_num (o, "line", line);
}

/* Position and size are percentages; a start or end time is finite and not negative. */
#define PERCENT(name, fallback) \
	glong webkit_dom_text_track_cue_get_##name (gpointer o) { return num (o, #name, fallback); } \
	void webkit_dom_text_track_cue_set_##name (gpointer o, glong v, GError **error) \
	{ \
		if (v < 0 || v > 100) \
			fail (error, INDEX_SIZE_ERR); \
		else \
			set_num (o, #name, v); \
	}
#define TIME(name) \
	double webkit_dom_text_track_cue_get_##name (gpointer o) { return dbl (o, #name, 0); } \
	void webkit_dom_text_track_cue_set_##name (gpointer o, double v, GError **error) \
	{ \
		if (v < 0 || !isfinite (v)) \
			fail (error, INDEX_SIZE_ERR); \
		else \
			set_dbl (o, #name, v); \
	}
PERCENT (position, 50)
PERCENT (size, 100)
TIME (start_time)
TIME (end_time)

gchar *
webkit_dom_text_track_cue_get_align (gpointer o)
{
	return dup (o, "align", "middle");
}

void
webkit_dom_text_track_cue_set_align (gpointer o, const char *align, GError **error)
{
	static const char *const aligns[] = { "start", "middle", "end", "left", "right", NULL };
	if (!align || !g_strv_contains (aligns, align))
		fail (error, SYNTAX_ERR);
	else
		set (o, "align", align);
}

gchar *
webkit_dom_text_track_cue_get_vertical (gpointer o)
{
	return dup (o, "vertical", "");
}

void
webkit_dom_text_track_cue_set_vertical (gpointer o, const char *vertical, GError **error)
{
	static const char *const directions[] = { "", "rl", "lr", NULL };
	if (!vertical || !g_strv_contains (directions, vertical))
		fail (error, SYNTAX_ERR);
	else
		set (o, "vertical", vertical);
}

gpointer
webkit_dom_text_track_cue_get_cue_as_html (gpointer o)
{
	gpointer fragment = make (webkit_dom_document_fragment_get_type ());
	append (fragment, node (webkit_dom_text_get_type (), "data", val (o, "text")));
	return fragment;
}

/* A cue or track list: its length, an item by index (NULL past the end), and by its id. */
#define LIST(prefix, by_id_fn) \
	gulong prefix##_get_length (gpointer o) { return length (o); } \
	gpointer prefix##_item (gpointer o, gulong index) { return item (o, index); } \
	gpointer by_id_fn (gpointer o, const char *id) { return by_id (o, id); }
LIST (webkit_dom_text_track_cue_list, webkit_dom_text_track_cue_list_get_cue_by_id)
LIST (webkit_dom_text_track_list, webkit_dom_text_track_list_get_track_by_id)

/* ---- Web data source and web database: their text getters hand back the stored text ---- */

gpointer
webkit_web_data_source_new (void)
{
	return g_object_new (webkit_web_data_source_get_type (), NULL);
}

gpointer
webkit_web_data_source_new_with_request (gpointer request)
{
	gpointer source = webkit_web_data_source_new ();
	if (request) {
		g_hash_table_insert (st (source)->objects, g_strdup ("request"), request);
		g_hash_table_insert (st (source)->objects, g_strdup ("initial_request"), request);
	}
	return source;
}

gpointer
webkit_web_data_source_get_request (gpointer o)
{
	return g_hash_table_lookup (st (o)->objects, "request");
}

gpointer
webkit_web_data_source_get_initial_request (gpointer o)
{
	return g_hash_table_lookup (st (o)->objects, "initial_request");
}

static void
free_string (gpointer string)
{
	g_string_free (string, TRUE);
}

GString *
webkit_web_data_source_get_data (gpointer o)
{
	GString *data = g_object_get_data (o, "data");
	if (!data) {
		data = g_string_new (NULL);
		g_object_set_data_full (o, "data", data, free_string);
	}
	return g_string_assign (data, val (o, "data") ? val (o, "data") : "");
}

STORED (webkit_web_data_source_get_encoding, "encoding")
STORED (webkit_web_data_source_get_unreachable_uri, "unreachable_uri")

GET_FLAG (webkit_web_data_source_is_loading, "is_loading")
OBJ (webkit_web_data_source_get_main_resource, "main_resource", webkit_web_resource)

gpointer
webkit_web_data_source_get_web_frame (gpointer o)
{
	return st (o)->parent;
}

GList *
webkit_web_data_source_get_subresources (gpointer o)
{
	GList *list = NULL;
	for (gulong i = length (o); i > 0; i--)
		list = g_list_prepend (list, item (o, i - 1));
	g_object_set_data_full (o, "subresources", list, (GDestroyNotify) g_list_free);
	return list;
}

STORED (webkit_web_database_get_name, "name")
STORED (webkit_web_database_get_display_name, "display_name")
STORED (webkit_web_database_get_filename, "filename")
SIZE (webkit_web_database_get_expected_size, "expected_size")
SIZE (webkit_web_database_get_size, "size")

OBJ (webkit_web_database_get_security_origin, "security_origin", webkit_security_origin)

void
webkit_web_database_remove (gpointer o)
{
	set (o, "size", "0");
	set (o, "filename", NULL);
}
