// Ixlalix UI browser helpers: the functions the Blazor components call through IJSRuntime.

function copyToClipboard(text) {
    return navigator.clipboard.writeText(text ?? "");
}

window.clipboardCopy = { copyText: copyToClipboard };
window.blazorHelpers = { copyToClipboard: copyToClipboard };

function openInNewTab(url, target) {
    window.open(url, target || "_blank");
}

function redirectTo(url, target) {
    window.open(url, target || "_self");
}

// Input checks: detectXSSPatterns and isPotentiallyDangerousCSV are true when the text is
// dangerous, the others when it is safe to use.
const xssPattern = /<\s*\/?\s*(script|iframe|object|embed|svg|img|link|style|meta|base|form)\b|javascript\s*:|vbscript\s*:|data\s*:\s*text\/html|\bon[a-z]+\s*=/i;

function detectXSSPatterns(text) {
    return xssPattern.test(text ?? "");
}

function IsStringXssSafe(text) {
    return !detectXSSPatterns(text);
}

function isValidString(text) {
    return !detectXSSPatterns(text) && !/[<>]/.test(text ?? "");
}

function valditateStringInput(text) {
    return isValidString(text);
}

// True when the text reads back unchanged after going through an element's innerHTML.
function IsTextInElementInnerHTML(text) {
    const el = document.createElement("div");
    el.textContent = text ?? "";
    return el.innerHTML === (text ?? "") && !detectXSSPatterns(text);
}

// True when the text starts like a spreadsheet formula.
function isPotentiallyDangerousCSV(text) {
    return /^\s*[=+\-@\t\r]/.test(text ?? "");
}

// Expression decoder: marks the node's span as the selected one.
function AnnotatedExpression(elementId) {
    document.querySelectorAll(".annotated-expression-selected").forEach(e => e.classList.remove("annotated-expression-selected"));
    const el = document.getElementById(elementId);
    if (el) {
        el.classList.add("annotated-expression-selected");
        el.scrollIntoView({ block: "nearest" });
    }
}

// Script search: wraps the matches in the script view in <mark>, the one at index highlighted.
function clearSearch() {
    document.querySelectorAll("mark.script-search-match").forEach(m => {
        const parent = m.parentNode;
        parent.replaceChild(document.createTextNode(m.textContent), m);
        parent.normalize();
    });
}

function highlightSearchMatches(searchText, highlightIndex) {
    clearSearch();
    if (!searchText) return;
    const needle = searchText.toLowerCase();
    const roots = document.querySelectorAll(".script-content, .script-section, pre");
    const marks = [];
    roots.forEach(root => {
        const walker = document.createTreeWalker(root, NodeFilter.SHOW_TEXT);
        const nodes = [];
        while (walker.nextNode()) nodes.push(walker.currentNode);
        nodes.forEach(node => {
            let text = node.nodeValue;
            let idx = text.toLowerCase().indexOf(needle);
            while (idx >= 0) {
                const match = node.splitText(idx);
                node = match.splitText(searchText.length);
                const mark = document.createElement("mark");
                mark.className = "script-search-match";
                mark.textContent = match.nodeValue;
                match.parentNode.replaceChild(mark, match);
                marks.push(mark);
                text = node.nodeValue;
                idx = text.toLowerCase().indexOf(needle);
            }
        });
    });
    const current = marks[highlightIndex];
    if (current) {
        current.classList.add("current");
        current.scrollIntoView({ block: "center" });
    }
}

function selectTextInInput(text, position) {
    const inputs = document.querySelectorAll("input, textarea");
    for (const input of inputs) {
        const idx = (input.value || "").indexOf(text);
        if (idx >= 0) {
            input.focus();
            input.setSelectionRange(idx, idx + text.length);
            return;
        }
    }
}

function scrollToElementById(id, block) {
    const el = document.getElementById(id);
    if (el) el.scrollIntoView({ block: block || "start" });
}

function JsScrollToError(id) {
    scrollToElementById(id, "center");
}

// App list grids: 0 when the grid's rows are rendered (so rows may be expanded), 1 when not yet.
function scrollToGridRow(gridId) {
    const grid = document.getElementById(gridId);
    return grid && grid.querySelector("tbody tr") ? 0 : 1;
}

function scrollToExpandedRows(gridId, scrollScope) {
    const grid = document.getElementById(gridId);
    if (!grid) return;
    const row = grid.querySelector("tr.e-detailrow, tr.detail-row");
    (row || grid).scrollIntoView({ block: "nearest" });
}

function appListGridScrollFix(gridId, scrollScope) {
    const grid = document.getElementById(gridId);
    const scope = scrollScope ? document.getElementById(scrollScope) : null;
    if (grid && scope) scope.scrollTop = grid.offsetTop - scope.offsetTop;
    else if (grid) grid.scrollIntoView({ block: "nearest" });
}

// Theme: sets the page's theme and tells the registered components.
const themeListeners = [];

window.themeSwitcher = {
    setTheme: function (theme, dark, version) {
        document.documentElement.setAttribute("data-theme", theme);
        document.body.classList.toggle("dark-mode", !!dark);
        themeListeners.forEach(ref => ref.invokeMethodAsync("OnThemeChanged", !!dark));
    }
};

function registerThemeListener(dotNetRef) {
    window.__scriptsViewThemeRef = dotNetRef;
    themeListeners.push(dotNetRef);
}

function unregisterThemeListener() {
    const i = themeListeners.indexOf(window.__scriptsViewThemeRef);
    if (i >= 0) themeListeners.splice(i, 1);
    window.__scriptsViewThemeRef = null;
}

window.ScriptLogUtils = {
    registerThemeListener: function (dotNetRef) {
        window.__scriptLogThemeRef = dotNetRef;
        themeListeners.push(dotNetRef);
    },
    unregisterThemeListener: function () {
        const i = themeListeners.indexOf(window.__scriptLogThemeRef);
        if (i >= 0) themeListeners.splice(i, 1);
        window.__scriptLogThemeRef = null;
    }
};

// Qlik login: the login page posts its result message back; the page's SetUser gets it as JSON.
let loginListener = null;

function loginAnonymous(dotNetRef) {
    removeLoginAnonymous();
    loginListener = function (event) {
        let data = event.data;
        if (typeof data === "string") {
            try { data = JSON.parse(data); } catch { return; }
        }
        if (data && (data.IxlalixLoginResult || data.ixlalixLoginResult)) {
            dotNetRef.invokeMethodAsync("SetUser", JSON.stringify(data));
        }
    };
    window.addEventListener("message", loginListener);
}

function removeLoginAnonymous() {
    if (loginListener) window.removeEventListener("message", loginListener);
    loginListener = null;
}
